/*
 * Nested declarations for the partial Receipts class, with no logic and no shared state: a class
 * of string constants naming receipt members, a search-options class whose fields a caller fills
 * in, and six enums. Because the types are nested, callers reach them as Receipts.Properties,
 * Receipts.SearchOptions, Receipts.ReceiptStatus and so on. Every enum gives each member an
 * explicit integer. Five of the six have a member at zero, which is what a field of that enum
 * holds before anything is assigned.
 */
using System;
using System.Collections.Generic;

using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;

using StandardPure;
using StandardUtilities;
using StandardDataDb;

namespace StandardDataDb.Entities {
  public partial class Receipts : BaseEntity<Receipts> {
    /// <summary>
    /// These are const fields, so each string is a compile-time value copied into any assembly that
    /// references it. Changing a value therefore takes effect elsewhere only after those assemblies
    /// are rebuilt. Most values repeat their constant's own identifier, which lets callers name a
    /// receipt member without typing the literal.
    /// </summary>
    public class Properties {
      public const string id = "id";
      public const string nr = "nr";
      public const string crnr = "crnr";
      public const string eodnr = "eodnr";
      public const string status = "status";
      public const string type = "type";
      public const string isbusy = "isbusy";
      public const string iscopy = "iscopy";
      public const string clockinid = "clockinid";
      public const string sessionid = "sessionid";
      public const string lastsessionid = "lastsessionid";
      public const string deskid = "deskid";
      public const string finalized = "finalized";
      public const string finalizednr = "finalizednr";
      public const string kticketnr = "kticketnr";
      public const string printed = "printed";
      public const string printed_first = "printed_first";
      public const string reprinted_first = "reprinted_first";
      public const string printed_qty = "printed_qty";
      public const string kitchenprinted = "kitchenprinted";
      public const string voidkitchenprinted = "voidkitchenprinted";
      public const string changekitchenprinted = "changekitchenprinted";
      public const string changeaddkitchenprinted = "changeaddkitchenprinted";
      public const string changevoidkitchenprinted = "changevoidkitchenprinted";
      public const string voidprinted = "voidprinted";
      public const string changeprinted = "changeprinted";
      public const string calculated = "changeprinted";
      public const string guestnr = "guestnr";
      public const string guestsqty = "guestsqty";
      public const string splitnr = "splitnr";
      public const string splitted = "splitted";
      public const string iskitchenhold = "iskitchenhold";
      public const string total_brutto = "total_brutto";
      public const string total_netto = "total_netto";
      public const string total_taxamount = "total_taxamount";
      public const string total_discount_brutto = "total_discount_brutto";
      public const string total_gratuity_brutto = "total_gratuity_brutto";
      public const string total_change_brutto = "total_change_brutto";
      public const string total_cashback_brutto = "total_cashback_brutto";
      public const string total_round_brutto = "total_round_brutto";
      public const string total_rest_brutto = "total_rest_brutto";
      public const string total_due_brutto = "total_due_brutto";
      public const string total_comm_brutto = "total_comm_brutto";
      public const string commtype = "commtype";
      public const string ri_total_brutto = "ri_total_brutto";
      public const string ri_total_netto = "ri_total_netto";
      public const string ri_total_taxamount = "ri_total_taxamount";
      public const string ri_total_qty = "ri_total_qty";
      public const string ri_total_discount_brutto = "ri_total_discount_brutto";
      public const string ri_total_void_brutto = "ri_total_void_brutto";
      public const string ri_total_comm_brutto = "ri_total_comm_brutto";
      public const string rp_total_brutto = "rp_total_brutto";
      public const string rp_cashback_brutto = "rp_cashback_brutto";
      public const string rp_tip_brutto = "rp_tip_brutto";
      public const string rp_base_brutto = "rp_base_brutto";
      public const string rp_tipreduct_brutto = "rp_tipreduct_brutto";
      public const string rp_changed = "rp_changed";
      public const string rp_changed_first = "rp_changed_first";
      public const string rp_changed_qty = "rp_changed_qty";
      public const string discount_brutto = "discount_brutto";
      public const string discount_netto = "discount_netto";
      public const string discount_rate = "discount_rate";
      public const string discountcomment = "discountcomment";
      public const string voidedcomment = "voidedcomment";
      public const string tip_brutto = "tip_brutto";
      public const string tip_rate = "tip_rate";
      public const string charge_brutto = "charge_brutto";
      public const string charge_rate = "charge_rate";
      public const string chargefixed_brutto = "chargefixed_brutto";
      public const string chargefixed_rate = "chargefixed_rate";
      public const string orgintype = "orgintype";
      public const string orginstatus = "orginstatus";
      public const string orginid = "orginid";
      public const string orginguid = "orginguid";
      public const string orginordered = "orginordered";
      public const string preordermsg = "preordermsg";
      public const string preordered = "preordered";
      public const string promised = "promised";
      public const string deliveryaddress = "deliveryaddress";
      public const string deliveryinstr = "deliveryinstr";
      public const string deliverymobile = "deliverymobile";
      public const string deliverycustomername = "deliverycustomername";
      public const string addressid = "addressid";
      public const string paylinktel = "paylinktel";
      public const string paylinktelsent = "paylinktelsent";
      public const string lb_foundbyvalue = "lb_foundbyvalue";
      public const string loop_orderid = "loop_orderid";
      public const string loop_status = "loop_status";
      public const string gf_payment = "gf_payment";
      public const string loyalty_discount_brutto = "loyalty_discount_brutto";
      public const string outorderid = "outorderid";
      public const string loop_create_outorderid = "loop_create_outorderid";
      public const string loop_cancel_outorderid = "loop_cancel_outorderid";
      public const string loop_delivery_outorderid = "loop_delivery_outorderid";
      public const string loop_autocreate = "loop_autocreate";
      public const string ly_type = "ly_type";
      public const string ly_member_outorderid = "ly_member_outorderid";
      public const string ly_submit_outorderid = "ly_submit_outorderid";
      public const string ly_cancel_outorderid = "ly_cancel_outorderid";
      public const string ly_redeem_outorderid = "ly_redeem_outorderid";
      public const string ly_balance_outorderid = "ly_balance_outorderid";
      public const string lastopen = "lastopen";
      public const string copies_qty = "copies_qty";
      public const string copied = "copied";
      public const string isfoc = "isfoc";
      public const string descr = "descr";
      public const string externalreference = "externalreference";

      /// <summary>
      /// Several names come in pairs, one with an id suffix and one without, such as orderstateid
      /// and orderstate or outorderid and outorder. The two are separate strings, so a caller must
      /// use the one that matches the member it actually addresses.
      /// </summary>
      public const string orderstateid = "orderstateid";

      /// <summary>
      /// From here the names carry no id suffix, unlike most of the constants above.
      /// </summary>
      public const string session = "session";
      public const string createsession = "createsession";
      public const string lastsession = "lastsession";
      public const string clockin = "clockin";
      public const string cashup = "cashup";
      public const string rpayments = "rpayments";
      public const string ritems = "ritems";
      public const string pricelvl = "pricelvl";
      public const string customer = "customer";
      public const string desk = "desk";

      public const string orderstate = "orderstate";

      public const string commuser = "commuser";
      public const string discount = "discount";
      public const string tip = "tip";
      public const string voideduser = "voideduser";
      public const string voidedexeuser = "voidedexeuser";
      public const string discountuser = "discountuser";
      public const string discountexeuser = "discountexeuser";

      public const string outorder = "outorder";
      public const string loop_create_outorder = "loop_create_outorder";
      public const string loop_cancel_outorder = "loop_cancel_outorder";
      public const string loop_delivery_outorder = "loop_delivery_outorder";

      public const string ly_member_outorder = "ly_member_outorder";
      public const string ly_submit_outorder = "ly_submit_outorder";
      public const string ly_redeem_outorder = "ly_redeem_outorder";
      public const string ly_balance_outorder = "ly_balance_outorder";
      public const string ly_cancel_outorder = "ly_cancel_outorder";
    }

    /// <summary>
    /// Every field is either a reference type or a nullable value, so a new instance starts with
    /// all of them null. How null or a filled field narrows a search is decided by whatever code
    /// reads these options.
    /// </summary>
    public class SearchOptions : BaseSearchOptions {
      public Sessions session;
      public Clockins clockin;
      public Cashups cashup;
      public Eods fromEod;
      public Eods toEod;
      /// <summary>
      /// The bounds come in from and to pairs, here and for fromEod and toEod, so either end of a
      /// range can be left null on its own.
      /// </summary>
      public DateTime? fromFinalized;
      public DateTime? toFinalized;
      /// <summary>
      /// A null list and an empty list are distinct values here, and the reader of the options
      /// decides how each is treated.
      /// </summary>
      public List<ReceiptStatus> statusList;
      public CashRegisters cr;
      public Users user;
      public Customers customer;
      public Desks desk;
      public PriceLevels pricelvl;
      public Guid? id;
      public int? idx;

      public int? number_eodnr;

      public int? number_crnr;

      public int? number_nr;
    }

    /// <summary>
    /// Because NotSet is 0, it is the value an unassigned field of this type reads as.
    /// </summary>
    public enum ReceiptCommissionType {
      NotSet = 0,
      OpeningUser = 10,
      ClosingUser = 11,
    }

    public enum ReceiptOrginStatus {
      NotAcknowledged = 0,
      Acknowledged = 1,
    }

    /// <summary>
    /// The numbers are not consecutive. Casting an unlisted integer such as 53 still yields a value
    /// of this type, but it matches no member, so Enum.IsDefined returns false for it. POS at 0 is
    /// the default for an unassigned field.
    /// </summary>
    public enum ReceiptOrginType {
      POS = 0,
      TillDirect = 50,
      GloriaFood = 51,
      UberEats = 52,
      MrYum = 54,
      OnlineOrder = 60,
      WhatsApp = 70,
      MunchBot = 72,
      Avo = 91,
      Vands = 92,
      Resto = 93,
      LoyaltyBox = 330,
      Como = 340,
      Loop = 350
    }

    /// <summary>
    /// SalesReceipt at 0 is what an unassigned field of this type reads as.
    /// </summary>
    public enum ReceiptPrintType {
      SalesReceipt = 0,
      GuestCheck = 1,
      Invoice = 2,
    }

    /// <summary>
    /// Numeric comparisons follow the listed order: Pending 0 &lt; Voided 16 &lt; Deleted 17 &lt;
    /// PreOrder 100 &lt; Finished 255. Pending is the default for an unassigned field.
    /// </summary>
    public enum ReceiptStatus {
      Pending = 0,
      Voided = 16,
      Deleted = 17,
      PreOrder = 100,
      Finished = 255,
    };

    /// <summary>
    /// The values jump from 1 to 20 and 21, so a cast from 2 through 19 names no member. Purchase
    /// at 0 is the default for an unassigned field.
    /// </summary>
    public enum ReceiptType {
      Purchase = 0,
      Refund = 1,
      BalancePayment = 20,
      BalanceAdjustment = 21,
    }
  }
}
