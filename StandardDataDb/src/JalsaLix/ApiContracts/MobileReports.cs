/*
 * Declares plain data classes for mobile reports, made only of public auto-properties with no
 * behaviour, validation or constructors. Some classes nest others: Cashups_Api and Users_Api each
 * carry a list of CashupPayments_Api rows, and UserPayments_Api holds such rows in a dictionary
 * keyed by Guid. No member has an initializer, so the lists, the dictionary and every string start
 * null, and value-typed members start at their type's default until assigned. Instances share no
 * state and need no particular call order.
 */
using System;
using System.Collections.Generic;

namespace JalsaLix.ApiContracts.MobileReports
{
    /// <summary>
    /// Flat row of article-level and item-level figures. Every numeric member except item_nr is
    /// decimal, so fractional quantities and amounts fit without conversion.
    /// </summary>
    public class Article_ItemSales_Api
    {
        public decimal article_amount { get; set; }
        public Guid article_id { get; set; }
        public string article_name { get; set; }
        public decimal article_qty { get; set; }
        public string item_name { get; set; }
        /// <summary>
        /// The only integer member of this class; it reads as zero when never assigned.
        /// </summary>
        public int item_nr { get; set; }
        public decimal item_total_brutto { get; set; }
        public decimal item_total_cost_brutto { get; set; }
        public decimal item_total_gross_profit_brutto { get; set; }
        public decimal item_total_measure { get; set; }
        public decimal item_total_netto { get; set; }
        public decimal item_total_stock { get; set; }
        public decimal item_total_taxamount { get; set; }
        public string item_txt { get; set; }
        public decimal qty { get; set; }
        public decimal total { get; set; }
    }

    /// <summary>
    /// Reused in three places: as list elements in Cashups_Api and Users_Api, and as dictionary
    /// values in UserPayments_Api. Changing its members changes all three shapes at once.
    /// </summary>
    public class CashupPayments_Api
    {
        /// <summary>
        /// These two amounts are nullable, unlike the other amounts here, so a reader must treat
        /// null as its own case rather than as zero.
        /// </summary>
        public decimal? cash_cashuplogs_float_brutto { get; set; }
        public decimal? cash_cashuplogs_total_paidinsouts_brutto { get; set; }
        public decimal declared_total_brutto { get; set; }
        public decimal payment_base_bp_brutto { get; set; }
        public decimal payment_base_brutto { get; set; }
        public decimal payment_cashback_brutto { get; set; }
        public int payment_displayweight { get; set; }
        public Guid payment_id { get; set; }
        /// <summary>
        /// Defaults to false when not assigned.
        /// </summary>
        public bool payment_IsDefaultCurrency { get; set; }
        public string payment_name { get; set; }
        public decimal payment_tip_brutto { get; set; }
        public decimal payment_total_brutto { get; set; }
        public decimal payment_total_currency_brutto { get; set; }
    }

    public class Cashups_Api
    {
        /// <summary>
        /// Nullable unsigned values: they can never be negative, and null means no value was set,
        /// which differs from zero.
        /// </summary>
        public ulong? cashup_checkedout { get; set; }
        public string cashup_checkedout_by { get; set; }
        public string cashup_comment { get; set; }
        public ulong? cashup_counted { get; set; }
        public string cashup_counted_by { get; set; }
        public string cashup_created_by { get; set; }
        /// <summary>
        /// Nullable here, while eod_nr in Eods_Api is a non-nullable int.
        /// </summary>
        public int? cashup_eod_nr { get; set; }
        public Guid cashup_id { get; set; }
        public string cashup_name { get; set; }
        public int cashup_nr { get; set; }
        /// <summary>
        /// Null until assigned, so a reader should check for null before iterating.
        /// </summary>
        public List<CashupPayments_Api> cashup_payments { get; set; }
        public string cashup_status { get; set; }
        public decimal total_brutto { get; set; }
        public decimal total_guest_qty { get; set; }
        public decimal total_receipts_qty { get; set; }
    }

    /// <summary>
    /// The total_brutto, total_guest_qty and total_netto members each have a _closed counterpart;
    /// total_receipts_qty has none.
    /// </summary>
    public class Eods_Api
    {
        /// <summary>
        /// Nullable, while eod_started is not, so this class can hold a start value with no end
        /// value.
        /// </summary>
        public ulong? eod_ended { get; set; }
        public Guid eod_id { get; set; }
        public int eod_nr { get; set; }
        public ulong eod_started { get; set; }
        public string eod_status { get; set; }
        public decimal total_brutto { get; set; }
        public decimal total_brutto_closed { get; set; }
        public decimal total_guest_qty { get; set; }
        public decimal total_guest_qty_closed { get; set; }
        public decimal total_netto { get; set; }
        public decimal total_netto_closed { get; set; }
        public decimal total_receipts_qty { get; set; }
    }

    /// <summary>
    /// Same layout as Article_ItemSales_Api with a group_ prefix, but group_amount and group_qty
    /// are int where the article members are decimal. An explicit cast from decimal to int
    /// truncates toward zero, for example 2.5m becomes 2, and throws OverflowException when the
    /// value is out of int range.
    /// </summary>
    public class Group_ItemSales_Api
    {
        public int group_amount { get; set; }
        public Guid group_id { get; set; }
        public string group_name { get; set; }
        public int group_nr { get; set; }
        public int group_qty { get; set; }
        public decimal group_total_brutto { get; set; }
        public decimal group_total_cost_brutto { get; set; }
        public decimal group_total_gross_profit_brutto { get; set; }
        public decimal group_total_measure { get; set; }
        public decimal group_total_netto { get; set; }
        public decimal group_total_stock { get; set; }
        public decimal group_total_taxamount { get; set; }
        public string group_txt { get; set; }
        public decimal qty { get; set; }
        public decimal total { get; set; }
    }

    /// <summary>
    /// Mix of strings, booleans, an unsigned value and nullable integers; only the two db_checkdb
    /// integers are nullable.
    /// </summary>
    public class Hello_Api
    {
        public ulong app_current_date { get; set; }
        public string app_current_date_string { get; set; }
        public string app_name { get; set; }
        public string app_version { get; set; }
        public bool autoupdate_enabled { get; set; }
        public string autoupdate_groupname { get; set; }
        public string company_name { get; set; }
        public string db_checkdb_last_messagetext { get; set; }
        /// <summary>
        /// Null means no value was set, which differs from zero.
        /// </summary>
        public int? db_checkdb_max_level { get; set; }
        public int? db_checkdb_max_state { get; set; }
        public string db_connection_error { get; set; }
        public string db_connection_status { get; set; }
        /// <summary>
        /// Nothing in this class ties this flag to db_connection_status or db_connection_error;
        /// each member is set on its own.
        /// </summary>
        public bool db_isconnected { get; set; }
        public string locale_symbol { get; set; }
        public string os_machinename { get; set; }
        public string os_version { get; set; }
        public string wcfping_result { get; set; }
    }

    /// <summary>
    /// One flat row that combines customer, order and receipt members, so customer data repeats on
    /// every row that shares a customer.
    /// </summary>
    public class Orders_Api
    {
        public string address { get; set; }
        public string custdesc { get; set; }
        public string custnr { get; set; }
        public Guid customer_id { get; set; }
        public string custroles { get; set; }
        public string custsince { get; set; }
        public string email { get; set; }
        public string name { get; set; }
        public Guid order_id { get; set; }
        public string order_name { get; set; }
        public int order_nr { get; set; }
        public int order_print_nr { get; set; }
        public string order_source { get; set; }
        public int order_status { get; set; }
        public string order_status_name { get; set; }
        public string order_timestamp { get; set; }
        public Guid order_user_id { get; set; }
        public string order_user_name { get; set; }
        public int order_user_nr { get; set; }
        public string phone { get; set; }
        public decimal price { get; set; }
        public decimal qty { get; set; }
        /// <summary>
        /// Nullable, while receipt_created is not. receipt_duration_sec is unsigned, so it cannot
        /// hold a negative duration.
        /// </summary>
        public ulong? receipt_closed { get; set; }
        public ulong receipt_created { get; set; }
        public string receipt_descr { get; set; }
        public ulong receipt_duration_sec { get; set; }
        public int receipt_guest_qty { get; set; }
        public Guid receipt_id { get; set; }
        public string receipt_number { get; set; }
        public string receipt_status { get; set; }
        /// <summary>
        /// Nullable, so a receipt row can carry no table number at all.
        /// </summary>
        public int? receipt_table_nr { get; set; }
        public decimal receipt_total_brutto { get; set; }
        public string receipt_type { get; set; }
        public string receipt_username { get; set; }
        public string reductions { get; set; }
    }

    /// <summary>
    /// Groups payment rows by Guid key, so there is at most one CashupPayments_Api per key. Adding
    /// with a key that already exists throws ArgumentException, while assigning through the indexer
    /// replaces the stored row.
    /// </summary>
    public class UserPayments_Api
    {
        /// <summary>
        /// Null until assigned; the dictionary must be created before any row is added.
        /// </summary>
        public Dictionary<Guid, CashupPayments_Api> payments { get; set; }
        public Guid user_id { get; set; }
        public string user_name { get; set; }
    }

    /// <summary>
    /// receipt_type is an int here, while Orders_Api declares receipt_type as a string.
    /// </summary>
    public class Users_Api
    {
        public Guid id { get; set; }
        public string id_dg { get; set; }
        public string receipt_status { get; set; }
        public int receipt_type { get; set; }
        public decimal total_brutto { get; set; }
        public decimal total_guest_qty { get; set; }
        public decimal total_receipts_qty { get; set; }
        public Guid user_id { get; set; }
        public string user_name { get; set; }
        public int user_nr { get; set; }
        /// <summary>
        /// Null until assigned, like cashup_payments in Cashups_Api.
        /// </summary>
        public List<CashupPayments_Api> user_payments { get; set; }
    }

    /// <summary>
    /// ritem_total_qty is an int, while qty and void_qty are decimal, so moving values between them
    /// needs the same truncating conversion as the group counts.
    /// </summary>
    public class VoidItems_Api
    {
        public decimal price { get; set; }
        public decimal qty { get; set; }
        /// <summary>
        /// Nullable, while receipt_datetime_open and ritem_voided_date are non-nullable unsigned
        /// values.
        /// </summary>
        public ulong? receipt_datetime_closed { get; set; }
        public ulong receipt_datetime_open { get; set; }
        public Guid receipt_id { get; set; }
        public int receipt_nr { get; set; }
        public Guid receipt_number_id { get; set; }
        public int receipt_print_nr { get; set; }
        public string ritem_articlename { get; set; }
        public string ritem_deletedcode_name { get; set; }
        public Guid ritem_id { get; set; }
        public string ritem_receipt_number { get; set; }
        public decimal ritem_total_brutto { get; set; }
        public int ritem_total_qty { get; set; }
        public ulong ritem_voided_date { get; set; }
        public string ritem_voidedexeuser_name { get; set; }
        public string ritem_voideduser_name { get; set; }
        public string timestamp { get; set; }
        public Guid user_id { get; set; }
        public string user_name { get; set; }
        public int user_nr { get; set; }
        public decimal void_amount { get; set; }
        public decimal void_qty { get; set; }
        public string void_reason { get; set; }
        public Guid void_user_id { get; set; }
        public string void_user_name { get; set; }
        public string voidItemTxt { get; set; }
        public Guid voidreason_id { get; set; }
        public int voidreason_nr { get; set; }
        public string voidreason_txt { get; set; }
    }
}
