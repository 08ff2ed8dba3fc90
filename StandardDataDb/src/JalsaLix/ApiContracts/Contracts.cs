/*
 * Declares the request and response shapes that the API exchanges, along with a few small helpers
 * that work on them. BaseApiResponse carries the IsError flag and the message texts.
 * EntityResult_Api extends it with a single Item, and PagedResult_Api extends it with one page of
 * Items plus the paging numbers. BaseApiResponseHelper.IsOk decides success from a response alone.
 * ImportEntityTypes.IsKnown checks an import table name against DbFactory.AllEntityValueTypes, and
 * PrintObjectRequest.GetPrintableText turns its raw payload into text, decoding base64 when the
 * format asks for it. Every other class is a property bag with no behaviour.
 */
using System;
using System.Collections.Generic;

namespace JalsaLix.ApiContracts
{
    /// <summary>
    /// Outcome of an API call: IsError with a Message when the call failed.
    /// </summary>
    public class BaseApiResponse
    {
        /// <summary>
        /// Leaves IsError false and both message strings null, so a response built this way counts
        /// as success under IsOk until a caller sets IsError to true.
        /// </summary>
        public BaseApiResponse() { }

        /// <summary>
        /// isError defaults to false, so new BaseApiResponse("Saved") is a success response that
        /// still carries a Message; pass true to mark a failure. detailMessage defaults to null and
        /// is stored as given, with no check that it is set only on errors.
        /// </summary>
        public BaseApiResponse(string message, bool isError = false, string detailMessage = null)
        {
            Message = message;
            IsError = isError;
            DetailMessage = detailMessage;
        }

        /// <summary>
        /// IsOk decides from this flag alone once it has checked for null. A response with IsError
        /// false therefore counts as success even when Message holds text.
        /// </summary>
        public bool IsError { get; set; }
        /// <summary>
        /// Set for success and failure alike. Nothing here requires it to be non-empty when IsError
        /// is true.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// A second text kept beside Message. It stays null unless the three-argument constructor
        /// or a setter supplies it.
        /// </summary>
        public string DetailMessage { get; set; }
    }

    /// <summary>
    /// One entity returned by an API call, or the error that kept it from being returned.
    /// </summary>
    public class EntityResult_Api<T> : BaseApiResponse
    {
        /// <summary>
        /// Left at default(T) when not assigned, which is null for reference and Nullable types.
        /// Check IsOk, and for a reference T also check for null, before using it.
        /// </summary>
        public T Item { get; set; }
    }

    /// <summary>
    /// One page of a listed entity: the page's Items and the TotalCount of all rows that match.
    /// </summary>
    public class PagedResult_Api<T> : BaseApiResponse
    {
        /// <summary>
        /// Null until assigned. Its Count is the size of this page and can be smaller than
        /// TotalCount: with 45 matching rows and PageSize 20, a page holds at most 20 Items while
        /// TotalCount stays 45.
        /// </summary>
        public List<T> Items { get; set; }
        /// <summary>
        /// Set separately from Items and never recomputed here. A sender must fill it from the full
        /// match count, not from Items.Count.
        /// </summary>
        public int TotalCount { get; set; }
        /// <summary>
        /// Nothing in the class fixes whether counting starts at 0 or 1 or checks the value against
        /// TotalCount. A client can derive the page count as TotalCount / PageSize rounded up, so
        /// 45 and 20 give 3; guard against PageSize 0 before dividing.
        /// </summary>
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
    }

    /// <summary>
    /// A name/value pair sent in SettingsUpdateRequest_Api.items. The value travels as a string
    /// whatever type the setting has.
    /// </summary>
    public class SettingAssignment_Api
    {
        public string setting_name { get; set; }
        public string setting_value { get; set; }
    }

    /// <summary>
    /// One row of PermissionsUpdateRequest_Api.items. secprofile_id is a Guid?, so a row can carry
    /// a permission_key with no profile.
    /// </summary>
    public class PermissionAssignment_Api
    {
        public string permission_key { get; set; }
        public Guid? secprofile_id { get; set; }
    }

    /// <summary>
    /// The entity tables whose rows can be imported through the API.
    /// </summary>
    public static class ImportEntityTypes
    {
        /// <summary>
        /// Matches against the values of DbFactory.AllEntityValueTypes, not its keys. A null name
        /// returns false before the lookup, so it is never reported as known even if the collection
        /// holds a null value. An empty string passes the guard and is looked up like any other
        /// name.
        /// </summary>
        public static bool IsKnown(string tableName)
        {
            return tableName != null && StandardDataDb.DbFactory.AllEntityValueTypes.ContainsValue(tableName);
        }
    }

    /// <summary>
    /// Lets callers test any BaseApiResponse-derived result, including EntityResult_Api and
    /// PagedResult_Api, with one call. LoginResponse_Api has its own IsError but does not derive
    /// from BaseApiResponse, so it cannot be passed here.
    /// </summary>
    public static class BaseApiResponseHelper
    {
        /// <summary>
        /// A response that came back and is not an error.
        /// </summary>
        public static bool IsOk(BaseApiResponse response)
        {
            // The null check comes first, so a missing response counts as failure instead of
            // throwing. For example, null gives false, new BaseApiResponse("x", true) gives false,
            // and new BaseApiResponse("x") gives true.
            return response != null && !response.IsError;
        }
    }

    /// <summary>
    /// One button inside AdminNavCategory_Api.category_buttons. button_backcolor is an int?, so
    /// null means no colour was given, while button_display_weight and button_fnnr are plain ints
    /// that read 0 when unset.
    /// </summary>
    public class AdminNavButton_Api
    {
        public int? button_backcolor { get; set; }
        public int button_display_weight { get; set; }
        public int button_fnnr { get; set; }
        public string button_label { get; set; }
    }

    /// <summary>
    /// category_buttons is null until assigned, so a reader should treat null the same as an empty
    /// list. category_backcolor is nullable in the same way as the button colour.
    /// </summary>
    public class AdminNavCategory_Api
    {
        public int? category_backcolor { get; set; }
        public List<AdminNavButton_Api> category_buttons { get; set; }
        public int category_display_weight { get; set; }
        public string category_name { get; set; }
    }

    /// <summary>
    /// The root of a three-level tree: AdminNav_Api holds Categories, and each category holds its
    /// buttons. Categories is null until assigned.
    /// </summary>
    public class AdminNav_Api
    {
        public List<AdminNavCategory_Api> Categories { get; set; }
    }

    /// <summary>
    /// connmode, connprotocol and conntype each come as an int with a matching _name string. The
    /// class keeps no link between the two, so changing the int does not update the text. The has_
    /// booleans are separate properties from the _set strings beside them, and neither is set from
    /// the other here.
    /// </summary>
    public class ApiAuth_Api
    {
        public string apiauth_azure_key_set { get; set; }
        public string apiauth_azure_namespace { get; set; }
        public int apiauth_connmode { get; set; }
        public string apiauth_connmode_name { get; set; }
        public int apiauth_connprotocol { get; set; }
        public string apiauth_connprotocol_name { get; set; }
        public int apiauth_conntype { get; set; }
        public string apiauth_conntype_name { get; set; }
        public string apiauth_descr { get; set; }
        public string apiauth_endppath { get; set; }
        public bool apiauth_has_azure_key { get; set; }
        public bool apiauth_has_key_pass { get; set; }
        public bool apiauth_has_key_value { get; set; }
        public Guid apiauth_id { get; set; }
        public bool apiauth_is_active { get; set; }
        public bool apiauth_is_allow { get; set; }
        public bool apiauth_is_soap_wsdl { get; set; }
        public bool apiauth_is_system { get; set; }
        public string apiauth_key_name { get; set; }
        public string apiauth_key_pass_set { get; set; }
        public int apiauth_key_pass_type { get; set; }
        public string apiauth_key_user { get; set; }
        public string apiauth_key_value_set { get; set; }
        public int apiauth_key_value_type { get; set; }
        public string apiauth_name { get; set; }
    }

    /// <summary>
    /// setting_value is a plain string, and setting_value_kind and setting_value_type are further
    /// strings; no parsing happens in this class. The scope and profile ids are Guid?, so null
    /// means unset, and each id has a name string beside it that is not derived from it.
    /// </summary>
    public class AppSetting_Api
    {
        public bool setting_editable { get; set; }
        public Guid setting_id { get; set; }
        public bool setting_is_protected { get; set; }
        public bool setting_is_secret { get; set; }
        public string setting_name { get; set; }
        public string setting_scope { get; set; }
        public Guid? setting_scope_id { get; set; }
        public string setting_scope_type { get; set; }
        public Guid? setting_secprofile_id { get; set; }
        public string setting_secprofile_name { get; set; }
        public string setting_value { get; set; }
        public string setting_value_kind { get; set; }
        public string setting_value_type { get; set; }
    }

    /// <summary>
    /// One entry of Article_Api.article_prices, keyed by pricelevel_id. netto, brutto, tax_rate and
    /// taxamount are all decimal? and the class does no arithmetic between them. A reader cannot
    /// assume brutto equals netto plus taxamount unless the sender computed it that way.
    /// </summary>
    public class ArticlePrice_Api
    {
        public decimal? brutto { get; set; }
        public bool is_open_price { get; set; }
        public decimal? netto { get; set; }
        public int pricelevel_display_weight { get; set; }
        public Guid pricelevel_id { get; set; }
        public string pricelevel_name { get; set; }
        public Guid? tax_id { get; set; }
        public decimal? tax_rate { get; set; }
        public decimal? taxamount { get; set; }
    }

    /// <summary>
    /// Many flags are bool? rather than bool, such as alcohol, block_discount, consolidate and the
    /// print options, so null is a third state distinct from false; keep that when mapping to
    /// non-nullable fields. article_created and article_modified are non-nullable ulong values and
    /// read 0 when unset.
    /// </summary>
    public class Article_Api
    {
        public bool? article_alcohol { get; set; }
        public bool article_apply_extended { get; set; }
        public long? article_barcode { get; set; }
        public bool? article_block_discount { get; set; }
        public bool article_comm_enabled { get; set; }
        public bool article_comm_is_fixed { get; set; }
        public bool article_comm_override { get; set; }
        public int article_comm_priority { get; set; }
        public decimal? article_comm_value { get; set; }
        public bool? article_consolidate { get; set; }
        public ulong article_created { get; set; }
        public Guid article_department_id { get; set; }
        public string article_department_name { get; set; }
        /// <summary>
        /// Ids and a display string travel side by side. article_dev_groups_display is not built
        /// from article_dev_group_ids in this class, so updating one leaves the other unchanged.
        /// </summary>
        public List<Guid> article_dev_group_ids { get; set; }
        public string article_dev_groups_display { get; set; }
        public string article_display_descr { get; set; }
        public string article_display_name { get; set; }
        public bool? article_display_print { get; set; }
        public int article_display_weight { get; set; }
        public int? article_free_modifier_max_qty { get; set; }
        public Guid article_group_id { get; set; }
        public string article_group_name { get; set; }
        public Guid article_id { get; set; }
        public bool article_is_active { get; set; }
        public bool article_is_master { get; set; }
        public bool article_is_scale { get; set; }
        public bool article_is_stock { get; set; }
        public string article_kitchen_name { get; set; }
        public bool? article_kitchen_print { get; set; }
        public string article_loyalty_code { get; set; }
        public ulong article_modified { get; set; }
        public Guid? article_modifier_template_id { get; set; }
        public string article_modifier_template_name { get; set; }
        public string article_name { get; set; }
        public string article_online_code { get; set; }
        public bool article_open_text { get; set; }
        public int? article_plu { get; set; }
        /// <summary>
        /// Null until assigned. It holds ArticlePrice_Api entries as the sender fills them, with no
        /// check that each pricelevel_id appears only once.
        /// </summary>
        public List<ArticlePrice_Api> article_prices { get; set; }
        public bool? article_print { get; set; }
        public Guid? article_recipe_id { get; set; }
        public string article_recipe_name { get; set; }
        public decimal? article_recommended_price { get; set; }
        public int? article_restricted_order_type { get; set; }
        public decimal? article_stock_qty { get; set; }
        public decimal? article_stock_set_qty { get; set; }
        public string article_tag { get; set; }
        public bool article_tag_kitchen_print { get; set; }
        public bool article_tag_print { get; set; }
        public int article_type { get; set; }
    }

    /// <summary>
    /// banknote_rate is a non-nullable decimal, so an omitted value reads 0 rather than null.
    /// </summary>
    public class Banknote_Api
    {
        public Guid banknote_id { get; set; }
        public bool banknote_is_active { get; set; }
        public bool banknote_is_coin { get; set; }
        public string banknote_name { get; set; }
        public decimal banknote_rate { get; set; }
    }

    /// <summary>
    /// cashregister_nr is a plain int carried next to the Guid id. Nothing here ties the two
    /// together.
    /// </summary>
    public class CashRegister_Api
    {
        public string cashregister_descr { get; set; }
        public Guid cashregister_id { get; set; }
        public int cashregister_nr { get; set; }
    }

    /// <summary>
    /// Of the three ulong stamps, only cashup_created is non-nullable. cashup_checkedout and
    /// cashup_counted are ulong? with _by strings beside them, so null marks a step that has no
    /// value. cashup_status and cashup_drawer_option each pair an int with a _name string.
    /// </summary>
    public class Cashup_Api
    {
        public ulong? cashup_checkedout { get; set; }
        public string cashup_checkedout_by { get; set; }
        public ulong? cashup_counted { get; set; }
        public string cashup_counted_by { get; set; }
        public ulong cashup_created { get; set; }
        public string cashup_created_by { get; set; }
        public int? cashup_drawer_cr_nr { get; set; }
        public int cashup_drawer_option { get; set; }
        public string cashup_drawer_option_name { get; set; }
        public int? cashup_eod_nr { get; set; }
        public decimal? cashup_float_amount { get; set; }
        public string cashup_float_comment { get; set; }
        public Guid cashup_id { get; set; }
        public string cashup_label { get; set; }
        public int cashup_nr { get; set; }
        public int cashup_status { get; set; }
        public string cashup_status_name { get; set; }
    }

    /// <summary>
    /// The date range and the ids are nullable, so each can be left unset on its own. PageIndex and
    /// PageSize are plain ints, so a sender that omits them sends 0.
    /// </summary>
    public class ClockinListRequest_Api
    {
        public Guid? EodId { get; set; }
        public DateTime? FromDate { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string SortBy { get; set; }
        public bool SortDesc { get; set; }
        public DateTime? ToDate { get; set; }
        public Guid? UserId { get; set; }
    }

    /// <summary>
    /// clockin_duration is a string, not a number, so it carries whatever text the sender
    /// formatted. clockin_ended is a ulong? while clockin_started is required.
    /// </summary>
    public class Clockin_Api
    {
        public string clockin_duration { get; set; }
        public ulong? clockin_ended { get; set; }
        public int clockin_eod_nr { get; set; }
        public Guid clockin_id { get; set; }
        public string clockin_job_name { get; set; }
        public string clockin_number { get; set; }
        public ulong clockin_started { get; set; }
        public int clockin_type { get; set; }
        public string clockin_type_name { get; set; }
        public string clockin_user_name { get; set; }
    }

    /// <summary>
    /// Both credit limits are decimal?, so null stays distinct from a limit of 0.
    /// </summary>
    public class Company_Api
    {
        public decimal? company_creditmax { get; set; }
        public decimal? company_creditmax_daily { get; set; }
        public string company_descr { get; set; }
        public Guid company_id { get; set; }
        public bool company_is_active { get; set; }
        public string company_name { get; set; }
    }

    /// <summary>
    /// currency_fraction is a string, while currency_rate is a non-nullable decimal that reads 0
    /// when unset.
    /// </summary>
    public class Currency_Api
    {
        public string currency_code { get; set; }
        public string currency_fraction { get; set; }
        public Guid currency_id { get; set; }
        public bool currency_is_default { get; set; }
        public bool currency_is_print_extra { get; set; }
        public string currency_name { get; set; }
        public decimal currency_rate { get; set; }
        public string currency_symbol { get; set; }
        public string currency_unit { get; set; }
    }

    /// <summary>
    /// An entry of Customer_Api.customer_addresses. Apart from the Guid id, address_display_weight
    /// is the only field that is not a string.
    /// </summary>
    public class CustomerAddress_Api
    {
        public string address_city { get; set; }
        public int address_display_weight { get; set; }
        public string address_email { get; set; }
        public Guid address_id { get; set; }
        public string address_line1 { get; set; }
        public string address_line2 { get; set; }
        public string address_name { get; set; }
        public string address_special_request { get; set; }
        public string address_state { get; set; }
        public string address_tel { get; set; }
        public string address_tel_areacode { get; set; }
        public string address_zip { get; set; }
    }

    /// <summary>
    /// customer_addresses is null until assigned. customer_nr is an int?, while customer_created
    /// and customer_modified are plain ulong values.
    /// </summary>
    public class Customer_Api
    {
        public List<CustomerAddress_Api> customer_addresses { get; set; }
        public decimal? customer_balance { get; set; }
        public ulong customer_created { get; set; }
        public decimal? customer_creditmax { get; set; }
        public decimal? customer_creditmax_daily { get; set; }
        public string customer_descr { get; set; }
        public Guid customer_id { get; set; }
        public bool customer_is_active { get; set; }
        public ulong customer_modified { get; set; }
        public string customer_name { get; set; }
        public string customer_nip { get; set; }
        public int? customer_nr { get; set; }
        public string customer_vipcard { get; set; }
    }

    /// <summary>
    /// Every flag is a plain bool and reads false when unset; deletecode_backcolor is the only
    /// nullable field.
    /// </summary>
    public class DeleteCode_Api
    {
        public int? deletecode_backcolor { get; set; }
        public bool deletecode_comment { get; set; }
        public bool deletecode_consumed { get; set; }
        public string deletecode_descr { get; set; }
        public int deletecode_display_weight { get; set; }
        public Guid deletecode_id { get; set; }
        public bool deletecode_is_active { get; set; }
        public bool deletecode_kitchen_print { get; set; }
        public string deletecode_name { get; set; }
        public bool deletecode_print_comment { get; set; }
    }

    public class Department_Api
    {
        public int department_display_weight { get; set; }
        public Guid department_id { get; set; }
        public bool department_is_active { get; set; }
        public string department_name { get; set; }
    }

    /// <summary>
    /// desk_guests_qty is an int? and can be absent, while desk_nr is a plain int that reads 0 when
    /// unset.
    /// </summary>
    public class Desk_Api
    {
        public string desk_descr { get; set; }
        public int? desk_guests_qty { get; set; }
        public Guid desk_id { get; set; }
        public bool desk_is_active { get; set; }
        public string desk_location { get; set; }
        public int desk_nr { get; set; }
        public string desk_tag { get; set; }
    }

    public class DevConf_Api
    {
        public int? devconf_cr_nr { get; set; }
        public Guid devconf_id { get; set; }
        public string devconf_name { get; set; }
    }

    /// <summary>
    /// discount_minvalue, discount_maxvalue and discount_value are all decimal?, and nothing here
    /// checks that the value lies between the bounds. discount_type pairs with discount_type_name,
    /// and the secprofile id pairs with its name string.
    /// </summary>
    public class Discount_Api
    {
        public string discount_descr { get; set; }
        public int discount_display_weight { get; set; }
        public Guid discount_id { get; set; }
        public bool discount_is_active { get; set; }
        public bool discount_is_ask_customer { get; set; }
        public bool discount_is_comment { get; set; }
        public bool discount_is_customer_required { get; set; }
        public bool discount_is_items { get; set; }
        public bool discount_is_print_comment { get; set; }
        public bool discount_is_print_name { get; set; }
        public bool discount_is_receipt { get; set; }
        public decimal? discount_maxvalue { get; set; }
        public decimal? discount_minvalue { get; set; }
        public string discount_name { get; set; }
        public string discount_receiptname { get; set; }
        public Guid? discount_secprofile_id { get; set; }
        public string discount_secprofile_name { get; set; }
        public int discount_type { get; set; }
        public string discount_type_name { get; set; }
        public decimal? discount_value { get; set; }
        public string discount_vipcard { get; set; }
        public bool discount_vipcard_required { get; set; }
    }

    /// <summary>
    /// Carries only an ordered id list. The class itself does not reject a null list, an empty list
    /// or duplicate ids.
    /// </summary>
    public class DisplayGroupReorderRequest_Api
    {
        public List<Guid> displaygroup_ids { get; set; }
    }

    /// <summary>
    /// displaygroup_options_summary is a separate string, not computed from displaygroup_options,
    /// which is null until assigned.
    /// </summary>
    public class DisplayGroup_Api
    {
        public string displaygroup_descr { get; set; }
        public int displaygroup_display_weight { get; set; }
        public Guid displaygroup_id { get; set; }
        public bool displaygroup_is_active { get; set; }
        public string displaygroup_name { get; set; }
        public List<DisplayOption_Api> displaygroup_options { get; set; }
        public string displaygroup_options_summary { get; set; }
    }

    /// <summary>
    /// Each link (employee, job, period, price level) is a Guid? with a name string beside it, so
    /// each can be absent on its own. option_service pairs an int? with option_service_name.
    /// </summary>
    public class DisplayOption_Api
    {
        public int option_display_weight { get; set; }
        public Guid? option_employee_id { get; set; }
        public string option_employee_name { get; set; }
        public Guid option_id { get; set; }
        public string option_info { get; set; }
        public bool option_is_active { get; set; }
        public Guid? option_job_id { get; set; }
        public string option_job_name { get; set; }
        public Guid? option_period_id { get; set; }
        public string option_period_name { get; set; }
        public int? option_pos_nr { get; set; }
        public Guid? option_pricelevel_id { get; set; }
        public string option_pricelevel_name { get; set; }
        public int? option_service { get; set; }
        public string option_service_name { get; set; }
        public string option_site_name { get; set; }
        public string option_site_tag { get; set; }
    }

    public class EmployeeLookup_Api
    {
        public Guid employee_id { get; set; }
        public string employee_name { get; set; }
    }

    /// <summary>
    /// Id is a non-nullable Guid, so an omitted Id arrives as Guid.Empty rather than null.
    /// </summary>
    public class EntityByIdRequest_Api
    {
        public Guid Id { get; set; }
    }

    /// <summary>
    /// As in EntityByIdRequest_Api, an omitted Id reads as Guid.Empty.
    /// </summary>
    public class EntityDeleteRequest_Api
    {
        public Guid Id { get; set; }
    }

    /// <summary>
    /// Paging can be given as PageIndex/PageSize or as Skip/Take, the sort field as SortBy or
    /// SortColumn, and the direction as SortAscending or SortDesc. The class enforces no agreement
    /// between the pairs, so a sender should set both forms consistently. For example, page 2 of 20
    /// with 0-based pages matches Skip 40 and Take 20.
    /// </summary>
    public class EntityListRequest_Api
    {
        public bool IncludeInactive { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string Search { get; set; }
        public int Skip { get; set; }
        public bool SortAscending { get; set; }
        public string SortBy { get; set; }
        public string SortColumn { get; set; }
        public bool SortDesc { get; set; }
        public int Take { get; set; }
    }

    /// <summary>
    /// Has the same shape as the display group and period reorder requests but uses the field name
    /// ids. It performs no check for null, empty or duplicate entries.
    /// </summary>
    public class EntityReorderRequest_Api
    {
        public List<Guid> ids { get; set; }
    }

    /// <summary>
    /// eod_ended is a ulong? while eod_started is required. eod_nr and eod_finalized_nr are
    /// separate ints that nothing here keeps in step.
    /// </summary>
    public class Eod_Api
    {
        public string eod_closed_by { get; set; }
        public string eod_created_by { get; set; }
        public ulong? eod_ended { get; set; }
        public int eod_finalized_nr { get; set; }
        public Guid eod_id { get; set; }
        public int eod_nr { get; set; }
        public ulong eod_started { get; set; }
        public int eod_type { get; set; }
    }

    public class Function_Api
    {
        public string function_name { get; set; }
        public int function_nr { get; set; }
    }

    /// <summary>
    /// gratuity_minvalue, gratuity_maxvalue and gratuity_value are decimal? with no check between
    /// them. gratuity_type pairs with gratuity_type_name.
    /// </summary>
    public class Gratuity_Api
    {
        public string gratuity_descr { get; set; }
        public int gratuity_display_weight { get; set; }
        public Guid gratuity_id { get; set; }
        public bool gratuity_is_active { get; set; }
        public bool gratuity_is_print_suggested { get; set; }
        public decimal? gratuity_maxvalue { get; set; }
        public decimal? gratuity_minvalue { get; set; }
        public string gratuity_name { get; set; }
        public string gratuity_receiptname { get; set; }
        public Guid? gratuity_secprofile_id { get; set; }
        public string gratuity_secprofile_name { get; set; }
        public int gratuity_type { get; set; }
        public string gratuity_type_name { get; set; }
        public decimal? gratuity_value { get; set; }
    }

    /// <summary>
    /// Every flag here is a plain bool, while the matching Article_Api flags (alcohol,
    /// block_discount, consolidate, display_print, kitchen_print) are bool?. Any mapping between
    /// the two must decide what a null article flag becomes.
    /// </summary>
    public class Group_Api
    {
        public bool group_alcohol { get; set; }
        public bool group_apply_extended { get; set; }
        public bool group_block_discount { get; set; }
        public bool group_consolidate { get; set; }
        public string group_descr { get; set; }
        public bool group_display_print { get; set; }
        public int group_display_weight { get; set; }
        public Guid group_id { get; set; }
        public bool group_kitchen_print { get; set; }
        public string group_loyalty_code { get; set; }
        public string group_name { get; set; }
        public int? group_nr { get; set; }
        public bool group_receipt_print { get; set; }
        public int? group_restricted_order_type { get; set; }
        public int group_type { get; set; }
    }

    /// <summary>
    /// table_name is the kind of name ImportEntityTypes.IsKnown accepts. json is a raw string that
    /// this class does not parse.
    /// </summary>
    public class ImportEntitiesRequest_Api
    {
        public string json { get; set; }
        public string table_name { get; set; }
    }

    /// <summary>
    /// result and message are free strings, and no fixed set of result values is declared here.
    /// </summary>
    public class ImportEntityResult_Api
    {
        public string message { get; set; }
        public string result { get; set; }
    }

    /// <summary>
    /// ok_count and fail_count are set separately from items and never recomputed. So 3 ok and 1
    /// failed need not match an items.Count of 4 unless the sender keeps them in step.
    /// </summary>
    public class ImportSummary_Api
    {
        public int fail_count { get; set; }
        public List<ImportEntityResult_Api> items { get; set; }
        public int ok_count { get; set; }
    }

    /// <summary>
    /// kitchennote_printer_groups_display is a separate string and is not built from
    /// kitchennote_printer_group_ids.
    /// </summary>
    public class KitchenNote_Api
    {
        public Guid kitchennote_id { get; set; }
        public bool kitchennote_is_active { get; set; }
        public bool kitchennote_is_open_name { get; set; }
        public string kitchennote_name { get; set; }
        public List<Guid> kitchennote_printer_group_ids { get; set; }
        public string kitchennote_printer_groups_display { get; set; }
        public string kitchennote_receiptname { get; set; }
    }

    public class LabelGroup_Api
    {
        public string labelgroup_descr { get; set; }
        public Guid labelgroup_id { get; set; }
        public string labelgroup_name { get; set; }
        public int? labelgroup_nr { get; set; }
        public bool labelgroup_required { get; set; }
        public bool labelgroup_show_popup_for_new { get; set; }
        public bool labelgroup_show_report_section { get; set; }
    }

    /// <summary>
    /// label_group_id is a Guid?, so a label can exist without a group. The printer groups come as
    /// ids plus a separate display string.
    /// </summary>
    public class Label_Api
    {
        public string label_button_text { get; set; }
        public Guid? label_group_id { get; set; }
        public string label_group_name { get; set; }
        public Guid label_id { get; set; }
        public bool label_is_active { get; set; }
        public bool label_is_open_name { get; set; }
        public string label_kitchen_name { get; set; }
        public string label_name { get; set; }
        public int? label_plu { get; set; }
        public List<Guid> label_printer_group_ids { get; set; }
        public string label_printer_groups_display { get; set; }
        public string label_receiptname { get; set; }
    }

    /// <summary>
    /// A plain username/password pair. This class performs no hashing or validation.
    /// </summary>
    public class LoginRequest_Api
    {
        public string Password { get; set; }
        public string Username { get; set; }
    }

    /// <summary>
    /// Does not derive from BaseApiResponse even though it has its own IsError and Message, so
    /// BaseApiResponseHelper.IsOk cannot take it and callers must read IsError directly.
    /// </summary>
    public class LoginResponse_Api
    {
        public bool CanReadDebug { get; set; }
        public bool CanReadPii { get; set; }
        public bool CanWrite { get; set; }
        public bool IsError { get; set; }
        public int Level { get; set; }
        public string Message { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// A long, unlike the ulong stamps used elsewhere in these contracts.
        /// </summary>
        public long TokenExpiryUnix { get; set; }
        public Guid UserId { get; set; }
        public string UserName { get; set; }
        public int UserNr { get; set; }
    }

    /// <summary>
    /// Carries both PascalCase fields (Id, Name) and snake_case menucategory_id and
    /// menucategory_name. Nothing here copies one into the other. Items is null until assigned.
    /// </summary>
    public class MenuCategory_Api
    {
        public int? BackColor { get; set; }
        public int Columns { get; set; }
        public Guid Id { get; set; }
        public int Idx { get; set; }
        public Guid? ImageId { get; set; }
        public string ImageUrl { get; set; }
        public string ImageUrlSmall { get; set; }
        public bool IsVisible { get; set; }
        public List<MenuItem_Api> Items { get; set; }
        public Guid menucategory_id { get; set; }
        public string menucategory_menu_name { get; set; }
        public string menucategory_name { get; set; }
        public string Name { get; set; }
        public int Pages { get; set; }
        public int Rows { get; set; }
    }

    /// <summary>
    /// Three nullable prices sit beside a non-nullable Qty. Page, PosX and PosY are plain ints that
    /// read 0 when unset, and ModifierTemplateId with ModifierTemplateIdx can be left null.
    /// </summary>
    public class MenuItem_Api
    {
        public int? BackColor { get; set; }
        public int? BorderColor { get; set; }
        public int? FontColor { get; set; }
        public Guid Id { get; set; }
        public int Idx { get; set; }
        public Guid? ImageId { get; set; }
        public string ImageUrl { get; set; }
        public string ImageUrlSmall { get; set; }
        public bool IsModifier { get; set; }
        public Guid? ModifierTemplateId { get; set; }
        public int? ModifierTemplateIdx { get; set; }
        public string Name { get; set; }
        public string OnlineCode { get; set; }
        public int Page { get; set; }
        public int? Plu { get; set; }
        public int PosX { get; set; }
        public int PosY { get; set; }
        public decimal? PriceDelivery { get; set; }
        public decimal? PriceEatIn { get; set; }
        public decimal? PriceTakeaway { get; set; }
        public decimal Qty { get; set; }
        public decimal? StockQty { get; set; }
        public int Type { get; set; }
    }

    /// <summary>
    /// MinSelected and MaxSelected are plain ints. Nothing here checks that MinSelected is not
    /// above MaxSelected or compares either with Items.Count.
    /// </summary>
    public class ModifCategory_Api
    {
        public int Columns { get; set; }
        public Guid Id { get; set; }
        public int Idx { get; set; }
        public Guid? ImageId { get; set; }
        public string ImageUrl { get; set; }
        public string ImageUrlSmall { get; set; }
        public List<ModifItem_Api> Items { get; set; }
        public int MaxSelected { get; set; }
        public int MinSelected { get; set; }
        public string Name { get; set; }
        public int Rows { get; set; }
    }

    /// <summary>
    /// Nested under ModifItem_Api.ItemActs. IsSelected defaults to false, and the three prices are
    /// nullable like those on MenuItem_Api.
    /// </summary>
    public class ModifItemAct_Api
    {
        public Guid Id { get; set; }
        public int Idx { get; set; }
        public bool IsSelected { get; set; }
        public string Name { get; set; }
        public string OnlineCode { get; set; }
        public int? Plu { get; set; }
        public decimal? PriceDelivery { get; set; }
        public decimal? PriceEatIn { get; set; }
        public decimal? PriceTakeaway { get; set; }
        public decimal Qty { get; set; }
        public decimal? StockQty { get; set; }
    }

    public class ModifItem_Api
    {
        public Guid Id { get; set; }
        public int Idx { get; set; }
        public Guid? ImageId { get; set; }
        public string ImageUrl { get; set; }
        public string ImageUrlSmall { get; set; }
        public List<ModifItemAct_Api> ItemActs { get; set; }
        public string Name { get; set; }
        public int PosX { get; set; }
        public int PosY { get; set; }
    }

    /// <summary>
    /// The root of a tree: Steps holds ModifCategory_Api, each category's Items holds
    /// ModifItem_Api, and each item's ItemActs holds ModifItemAct_Api. Each list is null until
    /// assigned.
    /// </summary>
    public class ModifTemplate_Api
    {
        public Guid Id { get; set; }
        public int Idx { get; set; }
        public string Name { get; set; }
        public List<ModifCategory_Api> Steps { get; set; }
    }

    /// <summary>
    /// A flat id/name pair, separate from the ModifTemplate_Api tree.
    /// </summary>
    public class ModifierTemplate_Api
    {
        public Guid modifier_template_id { get; set; }
        public string modifier_template_name { get; set; }
    }

    /// <summary>
    /// One base name plus three per-order-type names, all independent strings. orderstate_value is
    /// a plain int.
    /// </summary>
    public class OrderState_Api
    {
        public int? orderstate_backcolor { get; set; }
        public int orderstate_display_weight { get; set; }
        public Guid orderstate_id { get; set; }
        public bool orderstate_is_active { get; set; }
        public bool orderstate_is_system { get; set; }
        public string orderstate_name { get; set; }
        public string orderstate_name_delivery { get; set; }
        public string orderstate_name_eatin { get; set; }
        public string orderstate_name_takeaway { get; set; }
        public Guid? orderstate_secprofile_id { get; set; }
        public string orderstate_secprofile_name { get; set; }
        public int orderstate_value { get; set; }
    }

    /// <summary>
    /// Holds every OutOrder_Api field plus out_http_method, out_http_url, out_printed, out_raw,
    /// out_raw_pretty and out_rlinked.
    /// </summary>
    public class OutOrderDetail_Api
    {
        public ulong out_created { get; set; }
        public string out_descr { get; set; }
        public int? out_eod_nr { get; set; }
        public string out_exstatus_name { get; set; }
        public string out_http_method { get; set; }
        public string out_http_status { get; set; }
        public string out_http_url { get; set; }
        public Guid out_id { get; set; }
        public bool out_is_error { get; set; }
        public ulong? out_msgdate { get; set; }
        public string out_msgname { get; set; }
        public string out_msgtype_name { get; set; }
        public ulong? out_printed { get; set; }
        public string out_raw { get; set; }
        public string out_raw_id { get; set; }
        public string out_raw_pretty { get; set; }
        public string out_rawdataformat { get; set; }
        public Guid? out_receipt_id { get; set; }
        public string out_receipt_number { get; set; }
        public ulong? out_rlinked { get; set; }
        public string out_status_name { get; set; }
        public decimal? out_tip { get; set; }
        public decimal? out_total { get; set; }
        public string out_type_name { get; set; }
    }

    /// <summary>
    /// Bounds can be given as a date range, an eod number range or both, and every bound is
    /// nullable. MsgType and OrginType are nullable too, while ErrorsOnly defaults to false.
    /// </summary>
    public class OutOrderListRequest_Api
    {
        public bool ErrorsOnly { get; set; }
        public DateTime? FromDate { get; set; }
        public int? FromEodNr { get; set; }
        public int? MsgType { get; set; }
        public int? OrginType { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string SortBy { get; set; }
        public bool SortDesc { get; set; }
        public DateTime? ToDate { get; set; }
        public int? ToEodNr { get; set; }
    }

    /// <summary>
    /// A list row. OutOrderDetail_Api carries the same fields plus the HTTP and raw payload fields.
    /// </summary>
    public class OutOrder_Api
    {
        public ulong out_created { get; set; }
        public string out_descr { get; set; }
        public int? out_eod_nr { get; set; }
        public string out_exstatus_name { get; set; }
        public string out_http_status { get; set; }
        public Guid out_id { get; set; }
        public bool out_is_error { get; set; }
        public ulong? out_msgdate { get; set; }
        public string out_msgname { get; set; }
        public string out_msgtype_name { get; set; }
        public string out_raw_id { get; set; }
        public string out_rawdataformat { get; set; }
        public Guid? out_receipt_id { get; set; }
        public string out_receipt_number { get; set; }
        public string out_status_name { get; set; }
        public decimal? out_tip { get; set; }
        public decimal? out_total { get; set; }
        public string out_type_name { get; set; }
    }

    /// <summary>
    /// Holds every OutPayment_Api field plus out_http_method, out_http_url, out_printed, out_raw,
    /// out_raw_pretty and out_rplinked.
    /// </summary>
    public class OutPaymentDetail_Api
    {
        public ulong out_created { get; set; }
        public string out_descr { get; set; }
        public int? out_eod_nr { get; set; }
        public string out_exstatus_name { get; set; }
        public string out_http_method { get; set; }
        public string out_http_status { get; set; }
        public string out_http_url { get; set; }
        public Guid out_id { get; set; }
        public bool out_is_error { get; set; }
        public ulong? out_msgdate { get; set; }
        public string out_msgname { get; set; }
        public string out_msgtype_name { get; set; }
        public ulong? out_printed { get; set; }
        public string out_raw { get; set; }
        public string out_raw_id { get; set; }
        public string out_raw_pretty { get; set; }
        public string out_rawdataformat { get; set; }
        public Guid? out_receipt_id { get; set; }
        public string out_receipt_number { get; set; }
        public Guid? out_rpayment_id { get; set; }
        public string out_rpayment_name { get; set; }
        public ulong? out_rplinked { get; set; }
        public string out_status_name { get; set; }
        public decimal? out_tip { get; set; }
        public decimal? out_total { get; set; }
        public string out_type_name { get; set; }
    }

    /// <summary>
    /// Has the same shape as OutOrderListRequest_Api, except that PaymentType takes the place of
    /// OrginType.
    /// </summary>
    public class OutPaymentListRequest_Api
    {
        public bool ErrorsOnly { get; set; }
        public DateTime? FromDate { get; set; }
        public int? FromEodNr { get; set; }
        public int? MsgType { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public int? PaymentType { get; set; }
        public string SortBy { get; set; }
        public bool SortDesc { get; set; }
        public DateTime? ToDate { get; set; }
        public int? ToEodNr { get; set; }
    }

    public class OutPayment_Api
    {
        public ulong out_created { get; set; }
        public string out_descr { get; set; }
        public int? out_eod_nr { get; set; }
        public string out_exstatus_name { get; set; }
        public string out_http_status { get; set; }
        public Guid out_id { get; set; }
        public bool out_is_error { get; set; }
        public ulong? out_msgdate { get; set; }
        public string out_msgname { get; set; }
        public string out_msgtype_name { get; set; }
        public string out_raw_id { get; set; }
        public string out_rawdataformat { get; set; }
        public Guid? out_receipt_id { get; set; }
        public string out_receipt_number { get; set; }
        public Guid? out_rpayment_id { get; set; }
        public string out_rpayment_name { get; set; }
        public string out_status_name { get; set; }
        public decimal? out_tip { get; set; }
        public decimal? out_total { get; set; }
        public string out_type_name { get; set; }
    }

    /// <summary>
    /// payment_min_amount and payment_max_amount are decimal? with no check between them. The four
    /// lettered drawer flags are bool?, while payment_open_cash_drawer is a plain bool.
    /// </summary>
    public class Payment_Api
    {
        public bool payment_allow_cashback { get; set; }
        public int? payment_backcolor { get; set; }
        public Guid? payment_currency_id { get; set; }
        public string payment_currency_name { get; set; }
        public int payment_display_weight { get; set; }
        public int payment_excess_mode { get; set; }
        public decimal? payment_gratuity_reduction_pct { get; set; }
        public Guid payment_id { get; set; }
        public bool payment_is_active { get; set; }
        public bool payment_is_round { get; set; }
        public bool payment_is_system { get; set; }
        public bool payment_is_visible { get; set; }
        public decimal? payment_max_amount { get; set; }
        public decimal? payment_min_amount { get; set; }
        public string payment_name { get; set; }
        public bool payment_open_cash_drawer { get; set; }
        public bool? payment_open_drawer_a { get; set; }
        public bool? payment_open_drawer_b { get; set; }
        public bool? payment_open_drawer_c { get; set; }
        public bool? payment_open_drawer_d { get; set; }
        public bool payment_payfast { get; set; }
        public int? payment_print_copies { get; set; }
        public Guid? payment_secprofile_id { get; set; }
        public string payment_secprofile_name { get; set; }
        public int payment_type { get; set; }
        public string payment_type_name { get; set; }
        public bool payment_vipcard_required { get; set; }
    }

    /// <summary>
    /// item_total is carried as sent and is not computed from item_price times item_qty. A reader
    /// cannot assume 2 × 3.50 yields an item_total of 7.00.
    /// </summary>
    public class PendingOrderItem_Api
    {
        public string item_descr { get; set; }
        public bool item_is_modifier { get; set; }
        public bool item_is_voided { get; set; }
        public string item_name { get; set; }
        public decimal item_price { get; set; }
        public decimal item_qty { get; set; }
        public decimal item_total { get; set; }
    }

    public class PendingOrderListRequest_Api
    {
        public bool IncludeAvailable { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string SortBy { get; set; }
        public bool SortDesc { get; set; }
    }

    /// <summary>
    /// order_promised is a ulong? while order_created is required. order_total_due is a
    /// non-nullable decimal, and order_items is null until assigned.
    /// </summary>
    public class PendingOrder_Api
    {
        public ulong order_created { get; set; }
        public string order_descr { get; set; }
        public string order_desk { get; set; }
        public int order_guests { get; set; }
        public Guid order_id { get; set; }
        public bool order_is_mine { get; set; }
        public List<PendingOrderItem_Api> order_items { get; set; }
        public string order_number { get; set; }
        public string order_origin_name { get; set; }
        public ulong? order_promised { get; set; }
        public int order_status { get; set; }
        public string order_status_name { get; set; }
        public decimal order_total_due { get; set; }
        public string order_user_name { get; set; }
    }

    public class PeriodReorderRequest_Api
    {
        public List<Guid> period_ids { get; set; }
    }

    /// <summary>
    /// Dates and times are strings, so no format is enforced here. The seven weekday flags are
    /// independent bools, all false when unset.
    /// </summary>
    public class Period_Api
    {
        public string period_date_from { get; set; }
        public string period_date_to { get; set; }
        public int period_display_weight { get; set; }
        public bool period_fri { get; set; }
        public Guid period_id { get; set; }
        public bool period_is_active { get; set; }
        public bool period_mon { get; set; }
        public string period_name { get; set; }
        public bool period_sat { get; set; }
        public bool period_sun { get; set; }
        public bool period_thu { get; set; }
        public string period_time_from { get; set; }
        public string period_time_to { get; set; }
        public bool period_tue { get; set; }
        public bool period_wed { get; set; }
    }

    /// <summary>
    /// secprofile_id is a Guid?, so a permission can be listed without a profile; secprofile_name
    /// is a separate string.
    /// </summary>
    public class Permission_Api
    {
        public string permission_key { get; set; }
        public string permission_label { get; set; }
        public string permission_section { get; set; }
        public Guid? secprofile_id { get; set; }
        public string secprofile_name { get; set; }
    }

    public class PermissionsUpdateRequest_Api
    {
        public List<PermissionAssignment_Api> items { get; set; }
    }

    /// <summary>
    /// Charge and discount each come as a fixed amount and a percentage, both non-nullable
    /// decimals, plus a nullable trigger amount and guest quantity; the class applies none of them.
    /// pricelevel_parent_id is a Guid?, so a level may have no parent, and
    /// pricelevel_displaygroup_ids is null until assigned.
    /// </summary>
    public class PriceLevel_Api
    {
        public bool pricelevel_ask_customer { get; set; }
        public bool pricelevel_ask_tab { get; set; }
        public bool pricelevel_ask_table { get; set; }
        public bool pricelevel_asktag_close_tab { get; set; }
        public bool pricelevel_asktag_close_table { get; set; }
        public bool pricelevel_asktag_start_tab { get; set; }
        public bool pricelevel_asktag_start_table { get; set; }
        public int? pricelevel_backcolor { get; set; }
        public decimal pricelevel_charge_fixed { get; set; }
        public decimal pricelevel_charge_pct { get; set; }
        public string pricelevel_charge_text { get; set; }
        public decimal? pricelevel_charge_trigger_amount { get; set; }
        public int? pricelevel_charge_trigger_guestqty { get; set; }
        public decimal? pricelevel_comm_pct { get; set; }
        public int pricelevel_comm_prio { get; set; }
        public bool pricelevel_customer_fees { get; set; }
        public bool pricelevel_customer_required { get; set; }
        public string pricelevel_descr { get; set; }
        public decimal pricelevel_discount_fixed { get; set; }
        public decimal pricelevel_discount_pct { get; set; }
        public decimal? pricelevel_discount_trigger_amount { get; set; }
        public int? pricelevel_discount_trigger_guestqty { get; set; }
        public int pricelevel_display_weight { get; set; }
        public List<Guid> pricelevel_displaygroup_ids { get; set; }
        public bool? pricelevel_foc { get; set; }
        public int? pricelevel_grid_idx { get; set; }
        public int? pricelevel_hms_nr { get; set; }
        public Guid pricelevel_id { get; set; }
        public bool pricelevel_is_active { get; set; }
        public bool pricelevel_is_charge { get; set; }
        public bool pricelevel_is_discount { get; set; }
        public bool pricelevel_is_system { get; set; }
        public bool pricelevel_kitchen_print { get; set; }
        public bool pricelevel_loop_autocreate { get; set; }
        public string pricelevel_name { get; set; }
        public Guid? pricelevel_parent_id { get; set; }
        public string pricelevel_parent_name { get; set; }
        public bool pricelevel_print_guest_check { get; set; }
        public bool pricelevel_print_kitchen { get; set; }
        public string pricelevel_print_kitchen_prefix { get; set; }
        public string pricelevel_print_kitchen_suffix { get; set; }
        public bool pricelevel_print_kitchen_suffix_nl { get; set; }
        public string pricelevel_print_prefix { get; set; }
        public bool pricelevel_print_sales_receipt { get; set; }
        public string pricelevel_print_suffix { get; set; }
        public bool pricelevel_print_suffix_nl { get; set; }
        public Guid? pricelevel_secprofile_id { get; set; }
        public string pricelevel_secprofile_name { get; set; }
        public string pricelevel_tip_text { get; set; }
        public int pricelevel_type { get; set; }
        public string pricelevel_type_name { get; set; }
        public string pricelevel_vipcard { get; set; }
        public bool pricelevel_vipcard_required { get; set; }
    }

    /// <summary>
    /// Raw data to print on a device. RawDataFormat "base64" means RawData holds the text base64
    /// encoded as UTF-8; any other format is the text itself.
    /// </summary>
    public class PrintObjectRequest
    {
        /// <summary>
        /// A plain Guid, so an omitted value arrives as Guid.Empty.
        /// </summary>
        public Guid DevConfId { get; set; }
        public bool IsCheckHealth { get; set; }
        public string ObjectName { get; set; }
        public int? PrintLogoIdx { get; set; }
        public string RawData { get; set; }
        /// <summary>
        /// GetPrintableText compares this case-insensitively with "base64". Null or any other value
        /// makes RawData pass through unchanged.
        /// </summary>
        public string RawDataFormat { get; set; }

        /// <summary>
        /// The text to print, or null when RawData is empty or is not valid base64.
        /// </summary>
        public string GetPrintableText()
        {
            // Emptiness is checked first, so an empty RawData returns null even in plain-text
            // mode, and callers cannot tell it apart from a failed decode.
            if (string.IsNullOrEmpty(RawData))
                return null;
            // OrdinalIgnoreCase lets "Base64" or "BASE64" select decoding. string.Equals also
            // accepts a null format without throwing and returns false, so the raw text comes
            // back.
            if (!string.Equals(RawDataFormat, "base64", StringComparison.OrdinalIgnoreCase))
                return RawData;
            try
            {
                // For example, RawData "QUJD" decodes to the bytes 41 42 43 (hex), which UTF-8
                // reads as "ABC". Bytes that are not valid UTF-8 do not throw here, because
                // Encoding.UTF8 substitutes replacement characters, so only malformed base64
                // reaches the catch.
                return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(RawData));
            }
            catch (FormatException)
            {
                // Convert.FromBase64String throws FormatException for a bad length, bad padding or
                // illegal characters. Returning null here yields no text rather than the undecoded
                // payload.
                return null;
            }
        }
    }

    /// <summary>
    /// Two separate id lists sit beside a display string that is not built from them.
    /// printer_group_print_qty is a plain int that reads 0 when unset.
    /// </summary>
    public class PrinterGroup_Api
    {
        public List<Guid> kds_cashregister_ids { get; set; }
        public List<Guid> printer_devconf_ids { get; set; }
        public string printer_devices_display { get; set; }
        public string printer_group_descr { get; set; }
        public int printer_group_display_weight { get; set; }
        public Guid printer_group_id { get; set; }
        public bool printer_group_is_active { get; set; }
        public string printer_group_name { get; set; }
        public int printer_group_print_qty { get; set; }
    }

    /// <summary>
    /// Every filter is nullable, so each can be omitted on its own, and the date range and eod
    /// number range can be combined.
    /// </summary>
    public class ReceiptListRequest_Api
    {
        public Guid? ClockinId { get; set; }
        public Guid? EodId { get; set; }
        public DateTime? FromDate { get; set; }
        public int? FromEodNr { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public Guid? PriceLevelId { get; set; }
        public string SortBy { get; set; }
        public bool SortDesc { get; set; }
        public DateTime? ToDate { get; set; }
        public int? ToEodNr { get; set; }
        public Guid? UserId { get; set; }
    }

    /// <summary>
    /// receipt_nr is an int?, while receipt_number is a separate string. receipt_finalized is a
    /// ulong? and can be absent.
    /// </summary>
    public class Receipt_Api
    {
        public string receipt_desk { get; set; }
        public int receipt_eod_nr { get; set; }
        public ulong? receipt_finalized { get; set; }
        public Guid receipt_id { get; set; }
        public int? receipt_nr { get; set; }
        public string receipt_number { get; set; }
        public string receipt_price_level_name { get; set; }
        public string receipt_status_name { get; set; }
        public decimal receipt_total { get; set; }
        public string receipt_type_name { get; set; }
        public string receipt_user_name { get; set; }
    }

    public class Recipe_Api
    {
        public string recipe_descr { get; set; }
        public Guid recipe_id { get; set; }
        public string recipe_name { get; set; }
    }

    /// <summary>
    /// reportfilter_value is a string whose meaning depends on the int reportfilter_type. No
    /// parsing happens here.
    /// </summary>
    public class ReportFilter_Api
    {
        public int reportfilter_display_weight { get; set; }
        public Guid reportfilter_id { get; set; }
        public bool reportfilter_is_active { get; set; }
        public int reportfilter_type { get; set; }
        public string reportfilter_value { get; set; }
    }

    /// <summary>
    /// Nested as a report set, its reports, and each report's filters; each list is null until
    /// assigned.
    /// </summary>
    public class ReportSet_Api
    {
        public string reportset_descr { get; set; }
        public int reportset_display_weight { get; set; }
        public Guid reportset_id { get; set; }
        public bool reportset_is_active { get; set; }
        public string reportset_name { get; set; }
        public List<Report_Api> reportset_reports { get; set; }
        public bool reportset_run_visible { get; set; }
    }

    /// <summary>
    /// Does not derive from BaseApiResponse, so it has no IsError or Message and cannot be passed
    /// to IsOk.
    /// </summary>
    public class ReportSetsResult_Api
    {
        public List<ReportSet_Api> Items { get; set; }
    }

    public class Report_Api
    {
        public string report_descr { get; set; }
        public int report_display_weight { get; set; }
        public List<ReportFilter_Api> report_filters { get; set; }
        public Guid report_id { get; set; }
        public bool report_is_active { get; set; }
        public string report_name { get; set; }
        public bool report_run_visible { get; set; }
        public int report_type { get; set; }
    }

    public class RevenueCenter_Api
    {
        public string revcenter_descr { get; set; }
        public Guid revcenter_id { get; set; }
        public bool revcenter_is_active { get; set; }
        public string revcenter_name { get; set; }
    }

    public class SecProfile_Api
    {
        public string secprofile_descr { get; set; }
        public int secprofile_display_weight { get; set; }
        public Guid secprofile_id { get; set; }
        public string secprofile_name { get; set; }
    }

    public class SessionListRequest_Api
    {
        public DateTime? FromDate { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string SortBy { get; set; }
        public bool SortDesc { get; set; }
        public DateTime? ToDate { get; set; }
        public Guid? UserId { get; set; }
    }

    /// <summary>
    /// session_finished is a ulong? while session_created and session_ping are required.
    /// session_status pairs with session_status_name.
    /// </summary>
    public class Session_Api
    {
        public int? session_appmode { get; set; }
        public string session_appver { get; set; }
        public int? session_cash_register_nr { get; set; }
        public ulong session_created { get; set; }
        public ulong? session_finished { get; set; }
        public string session_hostip { get; set; }
        public string session_hostname { get; set; }
        public Guid session_id { get; set; }
        public ulong session_ping { get; set; }
        public int session_status { get; set; }
        public string session_status_name { get; set; }
        public string session_user_name { get; set; }
    }

    /// <summary>
    /// One choice in Setting_Api.setting_options; both fields are strings.
    /// </summary>
    public class SettingOption_Api
    {
        public string label { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// setting_value travels as text whatever setting_type says. setting_fk_name and
    /// setting_fk_target are plain strings with no lookup done here.
    /// </summary>
    public class Setting_Api
    {
        public string setting_fk_name { get; set; }
        public string setting_fk_target { get; set; }
        public string setting_label { get; set; }
        public string setting_name { get; set; }
        public List<SettingOption_Api> setting_options { get; set; }
        public bool setting_readonly { get; set; }
        public string setting_type { get; set; }
        public string setting_value { get; set; }
    }

    public class SettingsGroup_Api
    {
        public List<Setting_Api> items { get; set; }
        public string settings_group { get; set; }
        public string settings_group_title { get; set; }
    }

    public class SettingsRequest_Api
    {
        public string settings_group { get; set; }
    }

    /// <summary>
    /// settings_group names the group and items lists name/value pairs. Nothing here checks that
    /// each setting_name belongs to that group or appears only once.
    /// </summary>
    public class SettingsUpdateRequest_Api
    {
        public List<SettingAssignment_Api> items { get; set; }
        public string settings_group { get; set; }
    }

    /// <summary>
    /// tax_rate is a non-nullable decimal that reads 0 when unset. Nothing here keeps
    /// tax_is_default true on at most one tax.
    /// </summary>
    public class Tax_Api
    {
        public string tax_descr { get; set; }
        public Guid tax_id { get; set; }
        public bool tax_is_default { get; set; }
        public string tax_name { get; set; }
        public decimal tax_rate { get; set; }
    }

    /// <summary>
    /// has_license and license_valid are separate flags. license_expire is a string, and
    /// license_crno is an int? that can be absent.
    /// </summary>
    public class TerminalLicense_Api
    {
        public string company_name { get; set; }
        public string company_vat { get; set; }
        public bool has_license { get; set; }
        public string license_base64 { get; set; }
        public int? license_crno { get; set; }
        public string license_expire { get; set; }
        public string license_status { get; set; }
        public bool license_valid { get; set; }
        public Guid terminal_id { get; set; }
        public int terminal_nr { get; set; }
    }

    /// <summary>
    /// terminal_last_login is a ulong? and can be absent. terminal_type pairs with
    /// terminal_type_name, and the revcenter id pairs with its name.
    /// </summary>
    public class Terminal_Api
    {
        public string terminal_appver { get; set; }
        public string terminal_descr { get; set; }
        public string terminal_hostip { get; set; }
        public string terminal_hostname { get; set; }
        public Guid terminal_id { get; set; }
        public bool terminal_is_active { get; set; }
        public bool terminal_is_current { get; set; }
        public string terminal_kitchen_name { get; set; }
        public ulong? terminal_last_login { get; set; }
        public int terminal_nr { get; set; }
        public string terminal_receipt_name { get; set; }
        public Guid? terminal_revcenter_id { get; set; }
        public string terminal_revcenter_name { get; set; }
        public int terminal_type { get; set; }
        public string terminal_type_name { get; set; }
    }

    /// <summary>
    /// size_bytes is set by the sender and not derived from content_base64. The decoded length is
    /// about three quarters of the base64 length, so 8 characters with no padding give 6 bytes.
    /// </summary>
    public class TraceFile_Api
    {
        public string content_base64 { get; set; }
        public string file_name { get; set; }
        public int size_bytes { get; set; }
    }

    /// <summary>
    /// max_lines is a plain int, so an omitted value arrives as 0; errors defaults to false.
    /// </summary>
    public class TraceLogRequest_Api
    {
        public bool errors { get; set; }
        public int max_lines { get; set; }
    }

    /// <summary>
    /// line_count and truncated are set separately from text, and nothing here recounts the lines.
    /// </summary>
    public class TraceLog_Api
    {
        public string file_name { get; set; }
        public int line_count { get; set; }
        public string text { get; set; }
        public bool truncated { get; set; }
    }

    public class TracePackRequest_Api
    {
        public bool all_logs { get; set; }
        public bool all_pos { get; set; }
    }

    public class TraceSendResult_Api
    {
        public List<string> lines { get; set; }
    }

    /// <summary>
    /// day_of_week and day_label are both strings, and periods is null until assigned.
    /// </summary>
    public class UberEatsDay_Api
    {
        public string day_label { get; set; }
        public string day_of_week { get; set; }
        public List<UberEatsPeriod_Api> periods { get; set; }
    }

    public class UberEatsHours_Api
    {
        public List<UberEatsDay_Api> days { get; set; }
    }

    /// <summary>
    /// start_time and end_time are strings with no parsing or ordering check, so this class does
    /// not reject a period that ends before it starts.
    /// </summary>
    public class UberEatsPeriod_Api
    {
        public string end_time { get; set; }
        public string start_time { get; set; }
    }

    /// <summary>
    /// The breakage values are nullable (three decimal? and one int?), so each can be absent on its
    /// own. userjob_menucat_id pairs with userjob_menucat_name.
    /// </summary>
    public class UserJob_Api
    {
        public bool userjob_allow_anyuser_open { get; set; }
        public bool userjob_allow_drawer_abcd { get; set; }
        public bool userjob_allow_float { get; set; }
        public bool userjob_allow_public_drawer { get; set; }
        public bool userjob_allow_transfer_neword_to { get; set; }
        public bool userjob_assign_drawer_on_clockin { get; set; }
        public bool userjob_auto_login_after_dbswitch { get; set; }
        public decimal? userjob_breakage_fixed { get; set; }
        public int? userjob_breakage_min_duration { get; set; }
        public decimal? userjob_breakage_min_sales { get; set; }
        public decimal? userjob_breakage_percent { get; set; }
        public string userjob_descr { get; set; }
        public int? userjob_drawer_autoassign { get; set; }
        public Guid userjob_id { get; set; }
        public bool userjob_is_active { get; set; }
        public Guid? userjob_menucat_id { get; set; }
        public string userjob_menucat_name { get; set; }
        public string userjob_name { get; set; }
        public bool userjob_print_clockin_slip { get; set; }
        public bool userjob_print_clockout_slip { get; set; }
        public bool userjob_prompt_revenue_report { get; set; }
        public bool userjob_take_to_order_after_logon { get; set; }
        public bool userjob_transfer_neword_to_seluser { get; set; }
    }

    /// <summary>
    /// user_desk_ids and user_job_ids are null until assigned. user_secprofile_id is a non-nullable
    /// Guid, unlike the nullable profile ids on most other contracts.
    /// </summary>
    public class User_Api
    {
        public bool user_access_any_tab { get; set; }
        public bool user_access_any_table { get; set; }
        public bool user_all_tables { get; set; }
        public string user_api_username { get; set; }
        public int user_comm_prio { get; set; }
        public decimal? user_comm_rate { get; set; }
        public ulong user_created { get; set; }
        public string user_descr { get; set; }
        public List<Guid> user_desk_ids { get; set; }
        public int user_display_weight { get; set; }
        public bool user_has_api_password { get; set; }
        public bool user_has_pin { get; set; }
        public Guid user_id { get; set; }
        public bool user_is_active { get; set; }
        public bool user_isapi { get; set; }
        public List<Guid> user_job_ids { get; set; }
        public ulong user_modified { get; set; }
        public string user_name { get; set; }
        /// <summary>
        /// A separate property from user_has_api_password. Nothing in this class sets either one
        /// from the other, and the same holds for user_new_pin and user_has_pin.
        /// </summary>
        public string user_new_api_password { get; set; }
        public string user_new_pin { get; set; }
        public int user_nr { get; set; }
        public bool user_pin_enabled { get; set; }
        public string user_report_name { get; set; }
        public Guid user_secprofile_id { get; set; }
        public string user_secprofile_name { get; set; }
    }
}
