/*
 * Represents a persisted sales or refund receipt, with its mapped columns, navigation links,
 * constructors, a seat-based split and a full totals recalculation. The static constructor copies
 * this class's table metadata into the BaseEntity<Receipts> statics, and the constructors chain
 * from defaults to session, price-level, order-state and commission setup, with optional
 * numbering. CalculateTotals rebuilds every total from the item lines, active payments, discount,
 * tip, charge, price-level and loyalty inputs, then applies rounding through RoundingNecessary.
 * CloneForSplit groups the parent item lines into new receipts and calls CalculateTotals on each,
 * so ritems and rpayments must be initialized sets on every copy.
 */
namespace StandardDataDb.Entities
{
    using System;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    using StandardDataDb.Provider;
    using StandardDataDb.LoyaltyBoxService;
    using StandardPure;
    using StandardUtilities;    

    [KnownType(typeof(HashSet<RItems>))]
    [KnownType(typeof(HashSet<RPayments>))]
    [KnownType(typeof(HashSet<SecLogs>))]
    public partial class Receipts : BaseEntity<Receipts>
    {
        /// <summary>
        /// Do not use in generic code. For test only.
        /// </summary>        
        public static string TableName = "receipts";
        /// <summary>
        /// Database column names for the receipt id and for each outorder link; the link names line
        /// up with the outorder, loop_* and ly_* navigation properties declared in the mapping
        /// region.
        /// </summary>
        public const string IdColName = "id";
        public const string OutOrderIdColName = "outorderid";
        public const string LoopCreateOutOrderIdColName = "loop_create_outorderid";
        public const string LoopCancelOutOrderIdColName = "loop_cancel_outorderid";
        public const string LoopDeliveryOutOrderIdColName = "loop_delivery_outorderid";
        public const string LyMemberOutOrderIdColName = "ly_member_outorderid";
        public const string LySubmitOutOrderIdColName = "ly_submit_outorderid";
        public const string LyCancelOutOrderIdColName = "ly_cancel_outorderid";
        public const string LyRedeemOutOrderIdColName = "ly_redeem_outorderid";
        public const string LyBalanceOutOrderIdColName = "ly_balance_outorderid";
        /// <summary>
        /// Do not use in generic code. Used for live cdc sync.
        /// </summary>        
        public static string[] VidTableNames = new string[] { TableName };
        /// <summary>
        /// Do not use in generic code. For test only.
        /// </summary>        
        public static string ClassName = "Receipts";
        /// <summary>
        /// Do not use in generic code. For test only.
        /// </summary>        
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Receipts;

        public const string ModeNoPrices = "NOPRICES";
        public const string ModeNoFooter = "NOFOOTER";
        public const string ModeNoHeader = "NOHEADER";

        /// <summary>
        /// Runs once before the first use of Receipts and pushes the table name, CDC table list,
        /// class name and entity type into the generic base's statics. Reassigning the public
        /// static fields afterwards does not update the base copies, because only the references
        /// held at this moment are stored.
        /// </summary>
        static Receipts()
        {
            // Built with the parameterless constructor, so this shared instance carries the same
            // defaults as any new receipt.
            Ent = new Receipts();
            BaseEntity<Receipts>.TableName = TableName;
            BaseEntity<Receipts>.VidTableNames = VidTableNames;
            BaseEntity<Receipts>.ClassName = ClassName;
            BaseEntity<Receipts>.EntityType = EntityType;
        }

        // unmapped
        public Receipts()
        {
            // A new receipt defaults to a pending POS purchase that is not yet acknowledged and is
            // marked busy, with one guest and no commission type. The *Enum setters write the
            // underlying int columns.
            typeEnum = ReceiptType.Purchase;
            orgintypeEnum = ReceiptOrginType.POS;
            orginstatusEnum = ReceiptOrginStatus.NotAcknowledged;
            statusEnum = ReceiptStatus.Pending;
            isbusy = true;
            guestnr = 1;
            guestsqty = 1;
            iskitchenhold = false;
            iscopy = false;
            isfoc = false;
            commtypeEnum = ReceiptCommissionType.NotSet;

            // mapped hasmany's
            ritems = new HashSet<RItems>();
            // Both collections start empty so that CalculateTotals, which throws when ritems or
            // rpayments is not initialized, can run on a freshly created receipt; seclogs and
            // outorders are left unassigned.
            rpayments = new HashSet<RPayments>();
        }

        /// <summary>
        /// Sets <paramref name="receiptType"/>
        /// <br/>
        /// Sets <paramref name="receiptPriceLevel"/>
        /// <br/>
        /// Sets isfoc to <paramref name="receiptPriceLevel"/>.isfoc if specified (can be null)
        /// <br/>
        /// Sets <paramref name="currSession"/> for both createsession and session
        /// <br/>
        /// Sets <paramref name="lastSession"/> or <paramref name="currSession"/> for lastsession
        /// <br/>
        /// Sets <paramref name="receiptClockin"/> for clockin
        /// </summary>
        public Receipts(ReceiptType receiptType, PriceLevels receiptPriceLevel, Sessions currSession, Clockins receiptClockin, Sessions lastSession) : this()
        {
            typeEnum = receiptType;
            pricelvl = receiptPriceLevel;
            // isfoc is overridden only when the price level is initialized and carries a value;
            // otherwise it keeps the false default from the parameterless constructor.
            if (EntityHelper.IsInit(receiptPriceLevel))
            {
                if (receiptPriceLevel.isfoc.HasValue)
                {
                    isfoc = receiptPriceLevel.isfoc.Value;
                }
            }
            createsession = currSession;
            session = currSession;
            // When no previous session is passed, the current session also becomes the last
            // session, so all three session links start out equal.
            lastsession = lastSession ?? currSession;
            clockin = receiptClockin;
        }
        /// <summary>
        /// <inheritdoc cref="Receipts(ReceiptType, PriceLevels, Sessions, Clockins, Sessions)"/>
        /// <br/>
        /// Sets <paramref name="receiptDesk"/>
        /// <br/>
        /// Sets <paramref name="lastOpenUTC"/>
        /// <br/>
        /// If purchase or refund type
        /// sets orderstate to the new order state (if purchase type) and commuser to session.user (if session is set and order commission is OpeningUser)
        /// <br/>
        /// Sets next number by invoking SetNextNumber(...) (if <paramref name="setNumber"/> is true)
        /// </summary>
        public Receipts(DbScope dbScope, ReceiptType receiptType, PriceLevels receiptPriceLevel, Sessions currSession, Clockins receiptClockin, 
            Desks receiptDesk, bool setNumber, int? crNr, DateTime? lastOpenUTC = null, Sessions lastSession = null, bool saveOrUpdateReceipt = false) : this(receiptType, receiptPriceLevel, currSession,
                receiptClockin, lastSession)
        {
            desk = receiptDesk;
            lastopen = lastOpenUTC;
            // Order-state and commission setup applies only to purchase or refund receipts; other
            // types keep a null order state and the NotSet commission type.
            if (IsPurchaseOrRefundType)
            {
                if (IsPurchaseType && AppSetts.OrderStates_Enabled)
                {
                    // The configured New order state is assigned only when order states are
                    // enabled and a New state exists; otherwise orderstate stays unassigned.
                    var orderstateNew = AppSetts.OrderState_for_New;
                    if (orderstateNew != null)
                    {
                        orderstate = orderstateNew;
                    }
                }

                if (commuser == null)
                {
                    if (EntityHelper.IsInit(session))
                    {
                        // The opening user becomes the commission user only when the session is
                        // initialized and the commission mode is OpeningUser, and commtype is
                        // switched at the same time so that the user and the type agree.
                        if (AppSetts.OrderCommission == ReceiptCommissionType.OpeningUser)
                        {
                            commuser = session.user;
                            commtypeEnum = ReceiptCommissionType.OpeningUser;
                        }
                    }
                }
            }
            if (setNumber)
            {
                // receiptClockin is dereferenced here, so a null clockin throws
                // NullReferenceException whenever setNumber is true. The register number and the
                // save flag are passed through unchanged.
                SetNextNumber(dbScope, receiptClockin.eod, crNr, saveOrUpdateReceipt);
            }
        }

        /// <summary>
        /// Display name: a receipt without a number shows its gross total in N2 format, so 1234.5
        /// becomes "1,234.50" under an en-US culture, while a numbered receipt shows Number. Both
        /// JSON serializers skip it.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public override string name
        {
            get
            {
                if (!nr.HasValue)
                {
                    return total_brutto.ToString("N2");
                }
                return this.Number;
            }
        }

        #region Receipt Mapping

        /// <summary>
        /// nr stays null until a number is assigned, and the name getter depends on that null.
        /// </summary>
        public virtual int? nr { get; set; }
        public virtual int? crnr { get; set; }
        public virtual int eodnr { get; set; }
        public virtual int status { get; set; }
        public virtual int type { get; set; }
        public virtual bool isbusy { get; set; }
        public virtual bool iscopy { get; set; }
        public virtual DateTime? finalized { get; set; }
        /// <summary>
        /// 0 for pending/unfinished
        /// </summary>
        public virtual int? finalizednr { get; set; }
        /// <summary>
        /// CloneForSplit overwrites guestnr on each split receipt with its group key, and when
        /// seats are not split it groups all items under the original guestnr.
        /// </summary>
        public virtual int guestnr { get; set; }
        /// <summary>
        /// Compared with the price level's guest-count trigger in CalculateTotals.
        /// </summary>
        public virtual int guestsqty { get; set; }
        public virtual Guid? splitnr { get; set; }
        public virtual DateTime? splitted { get; set; }
        public virtual bool iskitchenhold { get; set; }
        public virtual int kticketnr { get; set; }
        /// <summary>
        /// Print timestamps and counters. CloneForSplit clears these and kticketnr on every split
        /// receipt except the first one it creates, so only that first receipt keeps the original's
        /// print history.
        /// </summary>
        public virtual DateTime? printed { get; set; }
        public virtual DateTime? printed_first { get; set; }
        public virtual DateTime? reprinted_first { get; set; }
        public virtual int printed_qty { get; set; }
        public virtual DateTime? kitchenprinted { get; set; }
        public virtual DateTime? voidkitchenprinted { get; set; }
        public virtual DateTime? changekitchenprinted { get; set; }
        public virtual DateTime? changeaddkitchenprinted { get; set; }
        public virtual DateTime? changevoidkitchenprinted { get; set; }
        public virtual DateTime? voidprinted { get; set; }
        public virtual DateTime? changeprinted { get; set; }
        /// <summary>
        /// Every total_* value is reset and recomputed by CalculateTotals, so anything assigned
        /// directly is lost on the next recalculation.
        /// </summary>
        public virtual decimal total_brutto { get; set; }
        public virtual decimal total_netto { get; set; }
        public virtual decimal total_taxamount { get; set; }
        /// <summary>
        /// Sum of tip_brutto and charge_brutto
        /// </summary>
        public virtual decimal total_gratuity_brutto { get; set; }
        public virtual decimal total_change_brutto { get; set; }
        public virtual decimal total_cashback_brutto { get; set; }
        ///<summary>
        /// Sum of discount_brutto (decreases <see cref="total_brutto"/>) and loyalty_disocunt_brutto
        /// </summary>
        public virtual decimal total_discount_brutto { get; set; }
        public virtual decimal total_round_brutto { get; set; }
        public virtual decimal total_rest_brutto { get; set; }
        public virtual decimal total_due_brutto { get; set; }
        public virtual decimal total_comm_brutto { get; set; }
        /// <summary>
        /// if commuser set: user's name
        /// else if commType&gt;OpeningUser: user's name, reason, money
        /// commuser is set for Sales only
        /// </summary>
        public virtual int commtype { get; set; }
        public virtual DateTime? calculated { get; set; }
        /// <summary>
        /// Sums over the active parent item lines, rebuilt in CalculateTotals; ri_total_void_brutto
        /// instead sums the gross of voided parent item lines.
        /// </summary>
        public virtual decimal ri_total_brutto { get; set; }
        public virtual decimal ri_total_netto { get; set; }
        public virtual decimal ri_total_taxamount { get; set; }
        public virtual int ri_total_qty { get; set; }
        public virtual decimal ri_total_discount_brutto { get; set; }
        public virtual decimal ri_total_void_brutto { get; set; }
        public virtual decimal ri_total_comm_brutto { get; set; }
        /// <summary>
        /// Sums over active payments only, rebuilt in CalculateTotals; rp_base_brutto and
        /// rp_tip_brutto are what total_rest_brutto is reduced by.
        /// </summary>
        public virtual decimal rp_total_brutto { get; set; }
        public virtual decimal rp_cashback_brutto { get; set; }
        public virtual decimal rp_tip_brutto { get; set; }
        public virtual decimal rp_base_brutto { get; set; }
        public virtual decimal rp_tipreduct_brutto { get; set; }
        public virtual DateTime? rp_changed { get; set; }
        public virtual DateTime? rp_changed_first { get; set; }
        public virtual int rp_changed_qty { get; set; }
        /// <summary>
        /// discount_rate and discount_brutto serve as both input and output: CalculateTotals does
        /// not reset them, derives the amount from the rate when the rate is non-zero, and then
        /// fixes the sign by receipt type. discount_netto is fully recomputed.
        /// </summary>
        public virtual decimal discount_brutto { get; set; }
        public virtual decimal discount_netto { get; set; }
        public virtual decimal discount_rate { get; set; }
        public virtual string discountcomment { get; set; }
        public virtual string voidedcomment { get; set; }
        /// <summary>
        /// tip_rate and tip_brutto, like the discount pair, survive recalculation; a non-zero rate
        /// replaces the amount with ri_total_brutto times the rate.
        /// </summary>
        public virtual decimal tip_brutto { get; set; }
        public virtual decimal tip_rate { get; set; }
        /// <summary>
        /// charge_rate and charge_brutto are zeroed at the start of every CalculateTotals and are
        /// set only from the chargefixed fields or a valid price-level charge.
        /// </summary>
        public virtual decimal charge_brutto { get; set; }
        public virtual decimal charge_rate { get; set; }
        /// <summary>
        /// Optional charge overrides; when both are set, the fixed rate wins and the fixed amount
        /// is ignored.
        /// </summary>
        public virtual decimal? chargefixed_brutto { get; set; }
        public virtual decimal? chargefixed_rate { get; set; }
        public virtual DateTime? lastopen { get; set; }
        public virtual int copies_qty { get; set; }
        public virtual DateTime? copied { get; set; }
        public virtual string descr { get; set; }
        public virtual bool isfoc { get; set; }
        public virtual int orgintype { get; set; }
        public virtual int orginstatus { get; set; }
        /// <summary>
        /// orginid and orginguid are cleared on every split receipt after the first.
        /// </summary>
        public virtual int? orginid { get; set; }
        public virtual Guid? orginguid { get; set; }
        public virtual DateTime? orginordered { get; set; }
        public virtual string preordermsg { get; set; }
        public virtual DateTime? preordered { get; set; }
        public virtual DateTime? promised { get; set; }
        public virtual string deliveryaddress { get; set; }
        public virtual string deliveryinstr { get; set; }
        public virtual string deliverymobile { get; set; }
        public virtual string deliverycustomername { get; set; }
        public virtual decimal? deliverygpsx { get; set; }
        public virtual decimal? deliverygpsy { get; set; }
        public virtual Guid? addressid { get; set; }
        public virtual string paylinktel { get; set; }
        public virtual DateTime? paylinktelsent { get; set; }
        public virtual string lb_foundbyvalue { get; set; }
        public virtual string loop_orderid { get; set; }
        public virtual string loop_status { get; set; }
        public virtual bool? loop_autocreate { get; set; }
        public virtual string gf_payment { get; set; }
        public virtual int? ly_type { get; set; }
        ///<summary>
        /// Total of line items' price where redemption program is discount (sales)
        ///</summary>
        public virtual decimal loyalty_discount_brutto { get; set; }
        public virtual string externalreference { get; set; }

        ///<remarks>
        ///<paramref name="session"/> is set to currSession on create of this entity
        ///always referes to same session as createsession, unless a session (dialog) is opened from elsewhere (eg pickup in purchase)
        ///</remarks>
        public virtual Sessions session { get; set; }
        public virtual Sessions lastsession { get; set; }
        public virtual Sessions createsession { get; set; }
        public virtual Clockins clockin { get; set; }
        public virtual Cashups cashup { get; set; }
        public virtual PriceLevels pricelvl { get; set; }
        public virtual Desks desk { get; set; }
        public virtual Customers customer { get; set; }
        public virtual OrderStates orderstate { get; set; }
        public virtual Gratuities tip { get; set; }
        public virtual Discounts discount { get; set; }
        public virtual Users discountuser { get; set; }
        public virtual Users discountexeuser { get; set; }
        public virtual Users voideduser { get; set; }
        public virtual Users voidedexeuser { get; set; }
        public virtual Users commuser { get; set; }
        public virtual OutOrders outorder { get; set; }
        /// <summary>
        /// Holds parent lines and child lines alike, because CloneForSplit adds children to this
        /// set as well as to their parent, so total sums filter on IsParent.
        /// </summary>
        public virtual ISet<RItems> ritems { get; set; }
        public virtual ISet<RPayments> rpayments { get; set; }
        /// <summary>
        /// Neither constructor creates these two sets, so they may be null; CloneForSplit sets both
        /// to null on every copy it makes.
        /// </summary>
        public virtual ISet<SecLogs> seclogs { get; set; }
        public virtual ISet<OutOrders> outorders { get; set; }

        public virtual OutOrders loop_create_outorder { get; set; }
        public virtual OutOrders loop_cancel_outorder { get; set; }
        public virtual OutOrders loop_delivery_outorder { get; set; }
        public virtual OutOrders ly_member_outorder { get; set; }
        public virtual OutOrders ly_submit_outorder { get; set; }
        public virtual OutOrders ly_redeem_outorder { get; set; }
        public virtual OutOrders ly_balance_outorder { get; set; }
        public virtual OutOrders ly_cancel_outorder { get; set; }
        #endregion Receipt Mapping

        /// <summary>
        /// Splits a receipt into one receipt per seat number, or into a single receipt keyed by
        /// guestnr when splitSeatNrs is false. Parent lines are visited in display-weight order,
        /// and each line is cloned with its children into its group's receipt. The first group
        /// created keeps the original's id and number, while later groups are reset to look
        /// unsaved. For example, parent lines on seats 2, 1, 2 yield two receipts, and the one for
        /// seat 2 keeps the id. At least one receipt is always returned, each with recalculated
        /// totals.
        /// </summary>
        public static IList<Receipts> CloneForSplit(Receipts oldReceipt, bool splitSeatNrs)
        {
            var receipts = new Dictionary<int, Receipts>(); //seatnr -> receipt
            foreach (var item in oldReceipt.ritems.Where(i => i.IsParent).OrderBy(i => i.displayweight))
            {
                #region get or create new receipt
                var guestKey = splitSeatNrs ? item.seatnr : oldReceipt.guestnr;
                // A null result means this seat has no receipt yet, so a new group is started.
                var newReceipt = receipts.TryGetValueOrDefault(guestKey);
                if (newReceipt == null)
                {
                    // Each group begins as a ShallowCopy of the original receipt; receipts.Count
                    // tells the first group apart from later ones.
                    newReceipt = oldReceipt.ShallowCopy();
                    newReceipt.guestnr = guestKey;
                    if (receipts.Count > 0)
                    {
                        // Later groups get an empty id, no receipt number and no kitchen ticket
                        // number, which separates them from the first group that still holds the
                        // original's identity.
                        newReceipt.id = Guid.Empty;
                        newReceipt.nr = null;
                        newReceipt.kticketnr = 0;
                        newReceipt.printed = null;
                        newReceipt.printed_first = null;
                        newReceipt.reprinted_first = null;
                        newReceipt.printed_qty = 0;
                        newReceipt.kitchenprinted = null;
                        newReceipt.voidkitchenprinted = null;
                        newReceipt.changekitchenprinted = null;
                        newReceipt.changeaddkitchenprinted = null;
                        newReceipt.changevoidkitchenprinted = null;
                        newReceipt.voidprinted = null;
                        newReceipt.changeprinted = null;

                        // Origin references and outorder links are dropped on later groups so that
                        // those links stay with the first receipt only.
                        newReceipt.orginid = null;
                        newReceipt.orginguid = null;
                        newReceipt.outorder = null;
                        newReceipt.loop_create_outorder = null;
                        newReceipt.loop_cancel_outorder = null;
                        newReceipt.loop_delivery_outorder = null;
                        newReceipt.ly_member_outorder = null;
                        newReceipt.ly_submit_outorder = null;
                        newReceipt.ly_cancel_outorder = null;
                        newReceipt.ly_redeem_outorder = null;

                        // Only later groups receive a new empty payment set; the first group keeps
                        // whatever payment set the copy brought along, and CalculateTotals
                        // requires that set to be initialized.
                        newReceipt.rpayments = new HashSet<RPayments>();
                    }
                    // Every group, including the first, starts with an empty item set, so only the
                    // lines routed to it below count toward its totals.
                    newReceipt.ritems = new HashSet<RItems>();
                    newReceipt.seclogs = null;
                    newReceipt.outorders = null;
                    receipts.Add(guestKey, newReceipt);
                }
                #endregion get or create new receipt

                #region add item and childitems to receipt
                // The parent clone takes the next display weight in its new receipt, so lines keep
                // the order in which they were visited. It is recalculated with the argument 1
                // before its children are attached.
                var rItemClone = item.ShallowCopy();
                rItemClone.displayweight = newReceipt.NextRItemDisplayWeight;
                newReceipt.ritems.Add(rItemClone);
                rItemClone.CalculateTotals(1);
                rItemClone.receipt = newReceipt;
                // The clone gets its own child set so that adding the copied children does not
                // touch the original parent's children.
                rItemClone.childritems = new HashSet<RItems>();
                rItemClone.seclogs = null;
                if (item.childritems != null)
                {
                    foreach (var child in item.childritems)
                    {
                        var child2 = child.ShallowCopy();
                        child2.displayweight = newReceipt.NextRItemDisplayWeight;
                        child2.parentritem = rItemClone;
                        rItemClone.childritems.Add(child2);
                        child2.childritems = new HashSet<RItems>();
                        child2.seclogs = null;
                        newReceipt.ritems.Add(child2);
                        // Each child keeps its share of the parent's measure. For example, with a
                        // child measure of 2, an original parent measure of 4 and a clone measure
                        // of 1, the ratio is 0.5 and the child is set to 0.5. The divisor goes
                        // through Return1When0.
                        var childTotalMeasureRatio = child2.total_measure / item.total_measure.Return1When0();
                        child2.ChangeTotalMeasure(childTotalMeasureRatio * rItemClone.total_measure, false, true, true);
                    }
                }
                #endregion add item and childitems to receipt

                #region save more item clones
                // Runs total_qty − 1 times, so a line with total_qty 3 produces two extra copies
                // made against newReceipt, and quantities of 1 or less add none.
                for (var i = 1; i < item.total_qty; i++)
                {
                    rItemClone.ShallowCopy(true, true, true, true, newReceipt);
                }
                #endregion save more item clones
            }
            // A receipt without parent lines still yields one copy keyed by its guestnr, keeping
            // its id but with an empty item set.
            if (receipts.Count == 0)
            {
                var receipt = oldReceipt.ShallowCopy();
                receipt.ritems = new HashSet<RItems>();
                receipt.seclogs = null;
                receipt.outorders = null;
                receipts.Add(receipt.guestnr, receipt);
            }
            // Totals are computed only after all lines are placed, because each receipt's totals
            // depend on every line it received.
            foreach (var receipt in receipts.Values)
            {
                receipt.CalculateTotals();
            }

            return receipts.Values.ToList();
        }
        #region calculate totals

        /// <summary>
        /// Recomputes all receipt totals in a fixed order. It resets the accumulators, works out
        /// the loyalty discount, and sums active parent item lines and active payments. It then
        /// settles the discount, loyalty cap, tip and charge, all based on ri_total_brutto, fixes
        /// their signs by receipt type, derives brutto, netto, tax, commission, due and rest, and
        /// finally applies rounding. Moving a step before the sum of ri_total_brutto would base it
        /// on zero. Throws when ritems or rpayments is not initialized.
        /// </summary>
        public virtual void CalculateTotals(Payments pressedPayment = null)
        {
            if (!EntityHelper.IsInit(this.ritems))
            {
                throw new Exception("Unable caluclate order totals ([ritems] not initialized!)");
            }
            if (!EntityHelper.IsInit(this.rpayments))
            {
                throw new Exception("Unable caluclate order totals ([rpayments] not initialized!)");
            }

            // Accumulators start from zero so repeated calls do not double count. The discount and
            // tip rates and amounts are deliberately left alone because they act as inputs below.
            total_brutto = 0;
            total_netto = 0;
            total_taxamount = 0;
            total_discount_brutto = 0;
            total_gratuity_brutto = 0;
            total_change_brutto = 0;
            total_cashback_brutto = 0;
            total_round_brutto = 0;
            total_rest_brutto = 0;
            total_comm_brutto = 0;
            total_due_brutto = 0;

            ri_total_brutto = 0;
            ri_total_netto = 0;
            ri_total_taxamount = 0;
            ri_total_qty = 0;
            ri_total_discount_brutto = 0;
            ri_total_void_brutto = 0;
            ri_total_comm_brutto = 0;

            rp_total_brutto = 0;
            rp_cashback_brutto = 0;
            rp_tip_brutto = 0;
            rp_base_brutto = 0;
            rp_tipreduct_brutto = 0;

            charge_rate = 0;
            charge_brutto = 0;
            discount_netto = 0;
            loyalty_discount_brutto = 0;

            // The loyalty discount is the stored discount balance minus the prices of the discount
            // line items paired with this receipt's lines, floored at zero. For example, a balance
            // of 10 with paired items priced 4 and 3 gives 3, while paired items totalling 12 give
            // 0. An error response or one with no balances leaves it at 0.
            var responseData = LoyaltyBox_Discount_Deserialize();
            if (!LoyaltyBoxHelper.IsError(responseData) && responseData.balances.IsNotNOE())
            {
                this.loyalty_discount_brutto = LoyaltyBoxHelper.GetDiscountBalance(responseData.balances) ?? 0;
                var responseItemsAndRItems = LoyaltyBoxHelper.PairDiscountLineItemsWithRItems(responseData, this);
                if (responseItemsAndRItems.IsNotNOE() && loyalty_discount_brutto > 0)
                {
                    loyalty_discount_brutto -= responseItemsAndRItems.Sum(l => (decimal)l.Key.price);
                    if (loyalty_discount_brutto < 0)
                    {
                        loyalty_discount_brutto = 0;
                    }
                }
            }

            // Only item-type parent lines are summed. Active lines feed the item totals, voided
            // lines feed only ri_total_void_brutto, and lines in any other status are ignored.
            foreach (var rItem in ritems.Where(i => i.IsItemType && i.IsParent))
            {
                if (rItem.IsActiveStatus)
                {
                    ri_total_brutto += rItem.total_brutto;
                    ri_total_netto += rItem.total_netto;
                    ri_total_taxamount += rItem.total_taxamount;
                    ri_total_discount_brutto += rItem.discount_brutto;
                    ri_total_qty += rItem.total_qty;
                    ri_total_comm_brutto += rItem.total_comm_brutto;
                }
                else if (rItem.IsVoidedStatus)
                {
                    ri_total_void_brutto += rItem.total_brutto;
                }
            }

            // Cashback on active payments is split by payment type: card cashback goes to
            // total_cashback_brutto and cash cashback to total_change_brutto, while other types
            // appear only in rp_cashback_brutto.
            foreach (var rPayment in rpayments.Where(p => p.IsActiveStatus))
            {
                rp_total_brutto += rPayment.total_brutto;
                rp_cashback_brutto += rPayment.cashback_brutto;
                rp_tip_brutto += rPayment.tip_brutto;
                rp_base_brutto += rPayment.base_brutto;
                rp_tipreduct_brutto += rPayment.tipreduct_brutto;
                if (rPayment.IsPaymentTypeCreditCard)
                {
                    total_cashback_brutto += rPayment.cashback_brutto;
                }
                else if (rPayment.IsPaymentTypeCash)
                {
                    total_change_brutto += rPayment.cashback_brutto;
                }
            }

            var priceLevelDiscountApplied = false;
            // A price-level discount applies with no trigger set, or when guestsqty reaches the
            // guest trigger (a trigger of 4 with 5 guests applies), or when DbVars.CurrentAllTotal
            // reaches the amount trigger. Note that this amount is not this receipt's own total. A
            // positive rate beats a positive amount, and either one overwrites any discount
            // already stored on the receipt.
            if (PriceLevelIsDiscount  // priceLevelIsDiscount is true
                && ((PriceLevelDiscountTriggerGuestQty == null && PriceLevelDiscountTriggerAmount == null)  // if no trigger data use discount fields as is
                    || (PriceLevelDiscountTriggerGuestQty != null && guestsqty >= PriceLevelDiscountTriggerGuestQty)
                    || (PriceLevelDiscountTriggerAmount != null && DbVars.CurrentAllTotal >= PriceLevelDiscountTriggerAmount) // if guast qty or amount trigger is set apply discount if condition met 
                   ))
            {                    
                var priceLevelDiscountEnabledAndValid = PriceLevelDiscountRate;
                var discountBrutto = PriceLevelDiscountBrutto;

                if (priceLevelDiscountEnabledAndValid > 0)
                {
                    this.discount_rate = priceLevelDiscountEnabledAndValid;
                    this.discount_brutto = 0;
                    priceLevelDiscountApplied = true;
                }
                else if (discountBrutto > 0)
                {
                    this.discount_rate = 0;
                    this.discount_brutto = discountBrutto;
                    priceLevelDiscountApplied = true;
                }
            }

            // The rate is kept to five decimals. A non-zero rate derives the amount from
            // ri_total_brutto, and the result is capped at the item gross: with an item total of
            // 50 and a rate of −0.1, the amount is 5.00, made non-negative here, with its sign set
            // later.
            this.discount_rate = Math.Round(this.discount_rate, 5);
            this.discount_brutto = this.discount_rate != 0 ? Math.Round(ri_total_brutto * this.discount_rate, 2) : Math.Round(this.discount_brutto, 2);
            this.discount_brutto = Math.Min(Math.Abs(ri_total_brutto), Math.Abs(this.discount_brutto));

            if (priceLevelDiscountApplied)
            {
                this.discountcomment = $"{PriceLevelName} auto discount {DiscountRateBruttoDisplay}";
            }
            // The loyalty discount may only use what the regular discount leaves over: with an
            // item total of 50, a discount of 5 and a loyalty value of 60, loyalty becomes 45.
            loyalty_discount_brutto = Math.Min(Math.Abs(ri_total_brutto) - this.discount_brutto, Math.Abs(loyalty_discount_brutto));
            
            tip_rate = Math.Round(tip_rate, 5);
            // Unlike the discount, the tip is not capped by the item total.
            tip_brutto = tip_rate != 0 ? Math.Round(ri_total_brutto * tip_rate, 2) : Math.Round(tip_brutto, 2);

            var priceLevelChargeValid = PriceLevelIsCharge_EnabledAndValid;

            if (this.chargefixed_rate != null || this.chargefixed_brutto != null || priceLevelChargeValid)
            {
                var charge_fixed_rate = this.chargefixed_rate ?? (priceLevelChargeValid ? PriceLevelChargeRate : 0);
                var charge_fixed_brutto = this.chargefixed_brutto ?? (priceLevelChargeValid ? PriceLevelChargeBrutto : 0);
                // An explicit fixed rate zeroes the amount, and an explicit fixed amount zeroes
                // the rate. Only when neither is set do both price-level values apply, with the
                // rate winning at the next check. For example, a fixed amount of 2 with a valid
                // price-level rate of 0.1 gives a charge of 2.00.
                if (this.chargefixed_rate != null)
                {
                    charge_fixed_brutto = 0;
                } else if (this.chargefixed_brutto != null)
                {
                    charge_fixed_rate = 0;
                }
                // When both values are zero, the charge stays at the zeros set during the reset.
                if (charge_fixed_rate != 0)
                {
                    this.charge_rate = charge_fixed_rate;
                    this.charge_brutto = 0;
                } else if(charge_fixed_brutto != 0)
                {
                    this.charge_rate = 0;
                    this.charge_brutto = charge_fixed_brutto;
                }

                this.charge_rate = Math.Round(charge_rate, 5);
                this.charge_brutto = charge_rate != 0 ? Math.Round(ri_total_brutto * this.charge_rate, 2) : Math.Round(this.charge_brutto, 2);
            }           
            // Signs are normalized by type: purchases carry negative discounts with positive tip
            // and charge, and refunds carry the mirror image. This keeps the sums below correct
            // regardless of the sign the inputs were entered with.
            if (IsRefundType)
            {
                discount_rate = Math.Abs(discount_rate); //never negative
                discount_brutto = Math.Abs(discount_brutto); //never negative
                loyalty_discount_brutto = Math.Abs(loyalty_discount_brutto); // never negative
                tip_rate = -Math.Abs(tip_rate); //always negative
                tip_brutto = -Math.Abs(tip_brutto); //always negative
                charge_rate = -Math.Abs(charge_rate); //always negative
                charge_brutto = -Math.Abs(charge_brutto); //always negative
            }
            else
            {
                discount_rate = -Math.Abs(discount_rate); //always negative
                discount_brutto = -Math.Abs(discount_brutto); //always negative
                loyalty_discount_brutto= -Math.Abs(loyalty_discount_brutto); // always negative
                tip_rate = Math.Abs(tip_rate); //never negative
                tip_brutto = Math.Abs(tip_brutto); //never negative
                charge_rate = Math.Abs(charge_rate); //never negative
                charge_brutto = Math.Abs(charge_brutto); //never negative
            }

            // Example purchase: an item gross of 100, item netto of 80 and a discount of −10 give
            // a total of 90. The ratio is −0.1, so netto discount is −8, netto is 72 and tax is
            // 18. With item commission of 20, commission becomes 18, and a tip of 5 makes the
            // amount due 95.
            var totalDiscount = discount_brutto + loyalty_discount_brutto; 
            this.total_discount_brutto = this.ri_total_discount_brutto + totalDiscount;
            this.total_gratuity_brutto = tip_brutto + charge_brutto;
            this.total_brutto = ri_total_brutto + totalDiscount;
            // When ri_total_brutto is zero, the divisor goes through Return1When0 instead of being
            // used directly.
            decimal totalDiscountRatio = totalDiscount / ri_total_brutto.Return1When0();
            this.discount_netto = Math.Round(ri_total_netto * totalDiscountRatio, 2);
            this.total_netto = ri_total_netto + discount_netto;
            this.total_taxamount = total_brutto - total_netto;
            this.total_comm_brutto = Math.Round(ri_total_comm_brutto + ri_total_comm_brutto * totalDiscountRatio, 2);
            this.total_due_brutto = total_brutto + total_gratuity_brutto;

            // Only payment base and tip reduce what is still owed, so cashback does not; in the
            // example above, payments with a base of 50 and no tip leave 45.
            this.total_rest_brutto = this.total_due_brutto - (this.rp_base_brutto + this.rp_tip_brutto);


            // The rounding delta is the rounded rest minus the raw rest and is added to both due
            // and rest, so afterwards the rest equals the rounded value.
            if (RoundingNecessary(this, pressedPayment))
            {
                decimal roundedValue = StandardPure.MathHelper.RoundBankers(this.total_rest_brutto, AppSetts.RoundValue, AppSetts.RoundValueDown);
                this.total_round_brutto = roundedValue - this.total_rest_brutto;

                if (this.total_rest_brutto < 0 && this.IsPurchaseType)
                {
                    // ex: total_rest_brutto = -2.01, round_value = 0,01 --> roundedValue = -2.01 --> roundbrutto = 0 --> wrong
                    //                                                                           --> roundbrutto = 0.01 --> corrected
                    this.total_round_brutto = Math.Abs(this.total_round_brutto);
                }
                else if (this.total_rest_brutto > 0 && this.IsRefundType)
                {
                    // ex: total_rest_brutto = 2.01, round_value = 0.01 --> roundedValue = 2.01 --> roundbrutto = 0 --> wrong
                    //                                                                          --> roundbrutto = -0.01 --> corrected
                    this.total_round_brutto = -Math.Abs(this.total_round_brutto);
                }
                this.total_due_brutto += this.total_round_brutto;
                this.total_rest_brutto += this.total_round_brutto;
            }

            // Stamps when the totals were last computed.
            this.calculated = ClockHelper.ClockSqlUTC;
        }

        /// <summary>
        /// Decides whether CalculateTotals should round the rest. The checks run in this order: no
        /// rounding step configured; rounding always on; no active round payment on the receipt and
        /// the pressed payment is not round; and nothing to round. When called from
        /// CalculateTotals, total_round_brutto has just been reset to 0, so the last check depends
        /// only on whether RoundBankers leaves the pre-rounding amount due unchanged. Any exception
        /// is logged and treated as no rounding.
        /// </summary>
        public static bool RoundingNecessary(Receipts receipt, Payments pressedPayment = null)
        {
            try
            {
                var roundValue = AppSetts.RoundValue;
                if (roundValue == 0)
                {
                    return false;
                }
                if (AppSetts.RoundValueAlwaysEnabled)
                {
                    return true;
                }
                if (receipt.rpayments == null || !receipt.rpayments.Any(p => p.IsActiveStatus && p.PaymentIsRound))
                {
                    if (pressedPayment == null || pressedPayment.isround == false)
                    {
                        return false;
                    }
                }
                if (receipt.total_round_brutto == 0 && MathHelper.RoundBankers(receipt.total_due_brutto, roundValue, AppSetts.RoundValueDown) == receipt.total_due_brutto)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(Receipts), false, false);
                return false;
            }
        }
        #endregion calculate totals

        #region status

        /// <summary>
        /// Typed view of the int status column. The casts do no validation, so an unknown stored
        /// int comes back as an undefined ReceiptStatus value rather than failing.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReceiptStatus statusEnum
        {
            get { return (ReceiptStatus)status; }
            set { status = (int)value; }
        }

        /// <summary>
        /// Status checks derived from statusEnum and excluded from both JSON serializers; none of
        /// them is stored.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPendingStatus => statusEnum == ReceiptStatus.Pending;

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsFinishedStatus => statusEnum == ReceiptStatus.Finished;

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsVoidedStatus => statusEnum == ReceiptStatus.Voided;

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDeletedStatus => statusEnum == ReceiptStatus.Deleted;

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsPreOrderStatus => statusEnum == ReceiptStatus.PreOrder;

        /// <summary>
        /// Combined checks for statuses in which the receipt is closed, with or without the Deleted
        /// status included.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsFinishedOrVoidedStatus => IsFinishedStatus || IsVoidedStatus;

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsFinishedOrVoidedOrDeletedStatus => IsFinishedStatus || IsVoidedStatus || IsDeletedStatus;

        #endregion status
    }
}
