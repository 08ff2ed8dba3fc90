/*
 * Models one receipt line (an item, modifier, kitchen note or label) as an NHibernate entity and
 * holds the pricing rules that turn its unit fields into totals. The constructors chain: the
 * receipt-aware constructor sets seat, display order and commission, then the article, price and
 * quantity setters fill the rest, and the caller runs CalculateTotals once the children are
 * calculated. PrepareChildRItemsFromIA and PrepareChildRItemsFromMI build modifier children in
 * bulk, applying free weight, category caps, minimum fillers and NO lines before returning the
 * list. Print timestamps drive the kitchen and receipt print checks. The serialisation hooks clear
 * unloaded references before output.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

using NHibernate;
using System.Data;
using NHibernate.SqlCommand;

using System.Linq.Expressions;
using NHibernate.Criterion;

using StandardUtilities;

using StandardPure;
using Newtonsoft.Json;
using TextJsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

using StandardDataDb.Translate;


namespace StandardDataDb.Entities {


    /// <summary>
    /// KnownType entries let a data-contract serialiser handle the HashSet instances that back the
    /// childritems and seclogs sets.
    /// </summary>
    [KnownType(typeof(HashSet<RItems>))]
    [KnownType(typeof(HashSet<SecLogs>))]
    public class RItems : BaseEntity<RItems> {

        /// <summary>
        /// These statics hide the base class members of the same name. The static constructor gives
        /// both copies the same values, so code reading either one gets the same table, class name
        /// and entity type.
        /// </summary>
        public static new string TableName;
        public static new string[] VidTableNames;
        public static new string ClassName;
        public static new DbFactory.EntityValueType EntityType;

    //-------------------------------------------------------------------------

        public RItems() {
            // Defaults for a fresh line: an active item, printed on the receipt, kitchen and
            // display, consolidated, not held, not scaled and not stock.
            statusEnum = RItemStatus.Active;
            typeEnum = RItemType.Item;

            isprint = true;
            iskitchenprint = true;
            isdisplayprint = true;
            iskitchenhold = false;
            isconsolidate = true;
            isprintaddcost = true;
            isscale = false;
            blockdiscount = false;
            isstock = false;

            seatnr = 1;
            displayweight = 0;

            changedvid = 0;
            changeprintedvid = 0;

            // One piece of measure 1. SetQtyFields replaces these when a real quantity is given,
            // and CalculateTotals later derives total_measure from them.
            total_qty = 1;
            one_measure = 1;
            measure_type = "pcs";

            commtypeEnum = RItemCommissionType.NotSet;
            // The line starts with an empty child set because CalculateTotals throws when
            // childritems is not initialised.
            childritems = new HashSet<RItems>();
        }

        /// <summary>
        /// Every other receipt-taking constructor in this class chains to this one. Receipt, price
        /// level and session are therefore set before their bodies read PriceLevelExe or call
        /// CalculateTotals.
        /// </summary>
        public RItems(Receipts receipt, PriceLevels ritemPriceLevel, Sessions ringupSession) : this() {
            this.receipt = receipt;
            this.pricelvl = ritemPriceLevel;
            this.ringup_session = ringupSession;

            // Seat, order and commission user are taken from the receipt only when it is loaded.
            // The receipt's commission user takes priority over the ring-up user.
            if (receipt.IsInit()) {
                this.seatnr = receipt.guestnr;
                this.displayweight = receipt.NextRItemDisplayWeight;

                // commuser is still null here, because the default constructor never sets it. The
                // app setting holds a single value, so at most one of the two commission branches
                // below can assign a user.
                if (this.commuser == null && AppSetts.ItemCommission == RItemCommissionType.CopyFromOrder) {
                    this.commuser = receipt.CommUserExe;
                    this.commtypeEnum = RItemCommissionType.CopyFromOrder;
                }
            }

            // This runs even when the receipt is not loaded, so a line rung up without a loaded
            // receipt can still take its commission user from the ring-up session.
            if (this.commuser == null && ringupSession.IsInit() && AppSetts.ItemCommission == RItemCommissionType.RangUpUser) {
                this.commuser = ringupSession.user;
                this.commtypeEnum = RItemCommissionType.RangUpUser;
            }
        }

        /// <summary>
        /// Runs once, before the type is first used, and fills both its own statics and the
        /// BaseEntity&lt;RItems&gt; statics with the same values.
        /// </summary>
        static RItems() {
            TableName = "ritems";
            VidTableNames = new string[] { TableName };
            ClassName = "RItems";
            EntityType = DbFactory.EntityValueType.RItems;

            // Ent is a shared blank instance. Building it here runs the default constructor, which
            // reads none of the statics being assigned in this block.
            Ent = new RItems();
            BaseEntity<RItems>.TableName = TableName;
            BaseEntity<RItems>.VidTableNames = VidTableNames;
            BaseEntity<RItems>.ClassName = ClassName;
            BaseEntity<RItems>.EntityType = EntityType;
        }

    //-------------------------------------------------------------------------

        public virtual void SetArticleFields(Articles a, string articleName, string tag) {
            // With a null article only the name override at the end is applied. Prices, costs and
            // flags keep whatever the line already holds.
            if (a != null) {
                this.article = a;
                this.articlename = a.ReceiptName;
                // An empty kitchen name is stored as null, so the KitchenName property falls back
                // to articlename.
                this.kitchenname = (a.kitchenname.IsNotNOE() ? a.kitchenname : null);

                // Discount blocking, consolidation and stock flags always come from the article
                // and replace the constructor defaults.
                this.blockdiscount = a.BlockDiscount;
                this.isconsolidate = a.IsConsolidate;
                this.isstock = a.isstock;
                // A tag overrides the description. Otherwise the article description is copied
                // only if it prints somewhere.
                this.descr = tag.IsNotNOE() ? tag : (a.isdescrprint || a.isdescrkitchenprint ? a.descr : null);
                this.one_cost_netto = a.CostPriceNetto;
                this.one_cost_brutto = a.CostPriceBrutto;

                // isfoc is copied only when the article sets it. Otherwise the line keeps its own
                // value, and IsFoc falls back to the receipt flag while that value stays null.
                if (a.isfoc != null) {
                    this.isfoc = a.isfoc;
                }
            }

            // An explicit name wins over the article's receipt name, even when an article is
            // given.
            if (articleName.IsNotNOE()) {
                this.articlename = articleName;
            }
        }

        public virtual void SetOnePriceFields(decimal oneBrutto, decimal oneTaxrate) {
            // Prices and rates are kept non-negative and rounded to 2 places. A refund's sign
            // lives in the quantity and the discount, not in the unit price.
            this.one_brutto = Math.Abs(Math.Round(oneBrutto, 2));
            // Math.Round on decimal uses banker's rounding by default, so 2.345 becomes 2.34 and
            // 2.355 becomes 2.36 before the sign is dropped.
            this.one_taxrate = Math.Abs( Math.Round(oneTaxrate, 2) );
            // Netto and tax are always rebuilt from the rounded brutto. Example: 11.00 at 0.10
            // gives netto 10.00 and tax 1.00, so the three unit fields stay consistent.
            this.one_netto = Calc_Netto(this.one_brutto, this.one_taxrate);
            this.one_taxamount = Calc_TaxAmount_ByBrutto(this.one_netto, this.one_brutto);
        }

        /// <summary>
        /// Whole non-scale measures become a count with one_measure 1, for example 3 becomes qty 3
        /// of 1. Fractional or scale measures become a count of 1 (keeping the sign, with 0 counted
        /// as 1) of that measure, for example 0.375 becomes qty 1 of 0.375 kg. forceTotalQty
        /// overrides the derived count.
        /// </summary>
        public virtual void SetQtyFields(decimal buyMeasure, int? forceTotalQty = null, bool isScale = false) {
            // The measure is rounded to three places before any test, so 2.0004 counts as the
            // whole number 2 in the branch below.
            buyMeasure = Math.Round(buyMeasure, 3);

            if (isScale) {
                // forceTotalQty replaces the signed count and the measure is kept as passed.
                // Example: 0.375 kg forced to qty 2 means two units of 0.375 each, which
                // CalculateTotals turns into 0.75 kg.
                this.total_qty = forceTotalQty ?? Math.Sign(buyMeasure.Return1When0());
                this.one_measure = buyMeasure;
                this.isscale = true;
                this.measure_type = "kg";
            } else {
                // Passing forceTotalQty always takes the else branch, even for whole measures.
                // Example: measure 3 with forceTotalQty 2 gives qty 2 of measure 3, not qty 3 of
                // 1.
                if (forceTotalQty == null && decimal.Truncate(buyMeasure) == buyMeasure) {
                    // A negative whole measure keeps its sign in the count, so -2 becomes qty -2
                    // of 1. The explicit decimal-to-int cast throws OverflowException for values
                    // outside the int range.
                    this.total_qty = (int) buyMeasure;
                    this.one_measure = 1;
                } else {
                    this.total_qty = forceTotalQty ?? Math.Sign(buyMeasure.Return1When0());
                    this.one_measure = buyMeasure;
                }

                this.isscale = false;
                this.measure_type = "pcs";
            }
        }

        /// <summary>
        /// Builds a fully described line in one call: the chained constructor applies the receipt
        /// rules, then the article, unit price and quantity setters run in that order.
        /// </summary>
        public RItems(RItemType ritemType, RItemExType? ritemExType,
            Receipts receipt, PriceLevels ritemPriceLevel, Sessions ringupSession,
            Articles article, string articleName, string tag, bool isScale, decimal oneBrutto, decimal oneTaxrate, decimal buyMeasure)
        : this (receipt, ritemPriceLevel, ringupSession) {
            // Type and extended type are set first. None of the setters reads them. Totals are not
            // calculated here, so the caller must call CalculateTotals before reading any total_*
            // field.
            this.typeEnum = ritemType;
            this.extypeEnum = ritemExType;

            SetArticleFields(article, articleName, tag);
            SetOnePriceFields(oneBrutto, oneTaxrate);
            SetQtyFields(buyMeasure, isScale: isScale);
        }

        public RItems(Receipts receipt, PriceLevels ritemPriceLevel, Sessions ringupSession,
        ModifItemActs ia, bool isFreeModif, string tag,
        decimal buyTotalMeasure, decimal? buyOneBrutto = null, string overrideReceiptName = null) : this(receipt, ritemPriceLevel, ringupSession) {
            // Builds a modifier child from a modifier act. The act's print and display flags
            // replace the constructor defaults below.
            this.typeEnum = RItemType.Modifier;
            // Free modifiers keep no template id, which is what IsFreeModifier checks.
            this.modiftempid = (!isFreeModif ? ia.ModifTemplateId : (Guid?) null);
            // Both ids are cleared together for free modifiers, and IsNormalModifier needs both
            // set, so this pair decides which of the two kinds the line is.
            this.modifitemactid = (!isFreeModif ? ia.id : (Guid?) null);

            this.isprint = ia.IsPrint;
            this.iskitchenprint = ia.IsKitchenPrint;
            this.isdisplayprint = ia.IsDisplayPrint;
            this.isprintaddcost = ia.isprintaddcost;

            // The parent measure multiplies the act's quantity. Example: parent measure 2 and act
            // quantity 3 give 6, which SetQtyFields stores as qty 6 of 1. A parent measure of 0.5
            // times 3 gives qty 1 of measure 1.5.
            var qty = buyTotalMeasure * ia.Quantity1WhenOpenQty;
            // PriceLevelExe reads the pricelvl set by the chained constructor and falls back to
            // the receipt's level, so the chained call has to run first.
            var p = ia.GetPrice(PriceLevelExe);

            SetArticleFields(ia.ModifItemArticle, overrideReceiptName ?? ia.ReceiptName, tag);
            // An explicit unit price overrides the act's price, but the tax rate still comes from
            // the act's price. With no price found, the line is priced at 0 with rate 0.
            SetOnePriceFields(buyOneBrutto ?? p?.brutto ?? 0, p?.TaxRate ?? 0);
            SetQtyFields(qty);
        }

        /// <summary>
        /// Builds a modifier from a menu item. No template or act id is set, so IsFreeModifier
        /// reports true for these lines, and isdisplayprint keeps its default of true.
        /// </summary>
        public RItems(Receipts receipt, PriceLevels ritemPriceLevel, Sessions ringupSession,
        MenuItems mi, string tag,
        decimal buyTotalMeasure, decimal? buyOneBrutto = null, string overrideReceiptName = null) : this(receipt, ritemPriceLevel, ringupSession) {
            this.typeEnum = RItemType.Modifier;

            this.isprint = mi.IsPrint;
            this.iskitchenprint = mi.IsKitchenPrint;
            this.isprintaddcost = mi.isprintaddcost;

            // Scaling works as in the act constructor: the parent measure times the menu item's
            // quantity, then split into count and unit measure by SetQtyFields.
            var qty = buyTotalMeasure * mi.Quantity;
            var p = mi.GetPrice(PriceLevelExe);

            SetArticleFields(mi.article, overrideReceiptName ?? mi.ReceiptName, tag);
            SetOnePriceFields(buyOneBrutto ?? p?.brutto ?? 0, p?.TaxRate ?? 0);
            SetQtyFields(qty);
        }

    //-------------------------------------------------------------------------

        public virtual RItems ShallowCopy(bool zeroId, bool zeroSharedCollections, bool cloneChilds, bool cloneOnlyActiveChilds = false,
            Receipts destReceipt = null) {
            // Starts from the parameterless ShallowCopy, then adjusts id, receipt and collections
            // according to the flags.
            var rt = ShallowCopy();

            if (zeroId) {
                rt.id = Guid.Empty;
            }

            // The copy takes the next display weight of the target receipt and is added to its
            // ritems before its receipt reference is switched. The parent gets its weight before
            // any cloned child does.
            if (destReceipt != null) {
                rt.displayweight = destReceipt.NextRItemDisplayWeight;
                destReceipt.ritems.Add(rt);
                rt.receipt = destReceipt;
            }

            // Gives the copy its own empty child set and drops its security logs.
            if (zeroSharedCollections) {
                rt.childritems = new HashSet<RItems>();
                rt.seclogs = null;
            }

            if (cloneChilds && childritems != null) {
                // If the copy still points at the source's set, adding cloned children would also
                // change the source's children, so a new set is made first.
                if (ReferenceEquals(rt.childritems, childritems)) {
                    rt.childritems = new HashSet<RItems>();
                }
                // Only one level is cloned here: each child is copied with ShallowCopy(), and
                // grandchildren are not cloned by this loop. Inactive children are skipped when
                // cloneOnlyActiveChilds is set.
                foreach (var c in childritems.Where(c => !cloneOnlyActiveChilds || c.IsActiveStatus)) {
                    var ch = c.ShallowCopy();

                    if (zeroId) {
                        ch.id = Guid.Empty;
                    }

                    if (destReceipt != null) {
                        ch.displayweight = destReceipt.NextRItemDisplayWeight;
                        destReceipt.ritems.Add(ch);
                        ch.receipt = destReceipt;
                    }

                    if (zeroSharedCollections) {
                        ch.childritems = new HashSet<RItems>();
                        ch.seclogs = null;
                    }

                    // Each child copy is re-parented to the new line and added to the new line's
                    // set, so the source's children stay attached to the source.
                    ch.parentritem = rt;
                    rt.childritems.Add(ch);
                }
            }

            return rt;
        }


        /// <summary>
        /// Builds a new line from oldRitem with a new quantity. Print, reorder, commission, parent
        /// and display order are copied only when asked. Totals must be recalculated when
        /// calculateTotals is false.
        /// </summary>
        public RItems(RItems oldRitem, int newTotalQty, Receipts receipt, bool calculateTotals,
            bool copyParent = false, bool copyPrinted = false, bool copyDisplayWeight = false,
            bool copyReOrdered = false, bool copyCommission = false)
        : this (receipt, oldRitem.pricelvl, oldRitem.ringup_session) {
            // The chained constructor has already set seat, display weight and commission from the
            // target receipt. The flags below decide which of those the old line's values replace.
            if (copyParent) {
                this.parentritem = oldRitem.parentritem;
            }

            // Status is copied as it stands, so a copy of a voided line is voided too, together
            // with the void user, code and comment copied further down.
            this.status = oldRitem.status;
            this.type = oldRitem.type;
            this.extype = oldRitem.extype;

            this.article = oldRitem.article;
            this.articlename = oldRitem.articlename;
            this.kitchenname = oldRitem.kitchenname;

            // Unit prices are copied rather than looked up again, so the copy keeps the old line's
            // price.
            this.one_netto = oldRitem.one_netto;
            this.one_brutto = oldRitem.one_brutto;
            this.one_taxrate = oldRitem.one_taxrate;
            this.one_taxamount = oldRitem.one_taxamount;

            this.one_measure = oldRitem.one_measure;
            this.one_cost_netto = oldRitem.one_cost_netto;
            this.one_cost_brutto = oldRitem.one_cost_brutto;
            this.measure_type = oldRitem.measure_type;
            this.isprintaddcost = oldRitem.isprintaddcost;
            this.isscale = oldRitem.isscale;
            this.blockdiscount = oldRitem.blockdiscount;
            this.isstock = oldRitem.isstock;
            this.isfoc = oldRitem.isfoc;
            this.descr = oldRitem.descr;

            this.modiftempid = oldRitem.modiftempid;
            this.modifitemactid = oldRitem.modifitemactid;

            this.groupbyid = oldRitem.groupbyid;
            this.groupbyname = oldRitem.groupbyname;
            this.groupbydw = oldRitem.groupbydw;

            this.ringup_barcodeprice = oldRitem.ringup_barcodeprice;
            this.ringup_by = oldRitem.ringup_by;
            this.ringup_data = oldRitem.ringup_data;

            this.iskitchenhold = oldRitem.iskitchenhold;
            this.isconsolidate = oldRitem.isconsolidate;
            this.isprint = oldRitem.isprint;
            this.iskitchenprint = oldRitem.iskitchenprint;
            this.isdisplayprint = oldRitem.isdisplayprint;
            // The seat is always copied, replacing the receipt's guest number that the chained
            // constructor set.
            this.seatnr = oldRitem.seatnr;

            // Commission rates and amounts are always copied. Only the commission user and type
            // depend on copyCommission.
            this.one_comm_rate = oldRitem.one_comm_rate;
            this.one_comm_brutto = oldRitem.one_comm_brutto;
            this.total_comm_brutto = oldRitem.total_comm_brutto;

            // Without copyPrinted every print timestamp stays null, so the copy again passes the
            // kitchenprinted test in IsReadyForKitchenPrint.
            if (copyPrinted) {
                this.kitchenprinted = oldRitem.kitchenprinted;
                this.voidkitchenprinted = oldRitem.voidkitchenprinted;
                this.voidprinted = oldRitem.voidprinted;

                this.printed = oldRitem.printed;
                this.printed_first = oldRitem.printed_first;

                this.changeprinted = oldRitem.changeprinted;
                this.changeprintedvid = oldRitem.changeprintedvid;

                this.changekitchenprinted = oldRitem.changekitchenprinted;
                this.changevoidkitchenprinted = oldRitem.changevoidkitchenprinted;
                this.changeaddkitchenprinted = oldRitem.changeaddkitchenprinted;
            }

            // reorderritemid is copied only on request. CopyActiveChilds asks for it and may then
            // overwrite it.
            if (copyReOrdered) {
                this.reorderritemid = oldRitem.reorderritemid;
            }

            this.voided = oldRitem.voided;
            this.voideduser = oldRitem.voideduser;
            this.voidedexeuser = oldRitem.voidedexeuser;
            this.deletecode = oldRitem.deletecode;
            this.voidedcomment = oldRitem.voidedcomment;

            this.changed = oldRitem.changed;
            this.changedvid = oldRitem.changedvid;

            // Rate and amount are both copied. When totals are calculated, a non-zero rate sets
            // the amount afresh for the new quantity, while a fixed amount is only clamped.
            // Example: old 3 × 5.00 split to qty 1 gives -0.50 at rate 0.1, but a fixed 4.00 stays
            // -4.00.
            this.discount_brutto = oldRitem.discount_brutto;
            this.discount_rate = oldRitem.discount_rate;
            this.discount = oldRitem.discount;
            this.discountuser = oldRitem.discountuser;
            this.discountexeuser = oldRitem.discountexeuser;
            this.discountcomment = oldRitem.discountcomment;

            // Without copyCommission the commission user comes from the chained constructor's
            // rules, which can differ from the old line's user.
            if (copyCommission) {
                this.commuser = oldRitem.commuser;
                this.commtypeEnum = oldRitem.commtypeEnum;
            }

            // The new quantity is set after all copying so CalculateTotals uses it: total_measure
            // becomes the copied one_measure times newTotalQty. Example: an old line of 3 × 0.5 kg
            // split to qty 1 gives 0.5 kg.
            this.total_qty = newTotalQty;
            if (copyDisplayWeight) {
                this.displayweight = oldRitem.displayweight;
            }

            // CalculateTotals throws unless the receipt passed in is initialised. The copy starts
            // with an empty child set, so its child totals are zero until children are attached
            // and totals are calculated again.
            if (calculateTotals) {
                CalculateTotals();
            }
        }

        public static void CopyActiveChilds(DbScope dbScope, IEnumerable<RItems> srcRitemChildRitems,
            RItems destRitem, Receipts destReceipt, bool setReordered = false, bool saveNewChildRItems = false) {
            // A null or empty source leaves the destination untouched.
            if (srcRitemChildRitems.IsNOE()) {
                return;
            }

            // Children are copied in display order. Display weight is not copied, so each new
            // child takes the next weight from destReceipt through the chained constructor when
            // that receipt is loaded.
            foreach (var chr in srcRitemChildRitems.Where(c => c.IsActiveStatus).OrderBy(c => c.displayweight)) {
                // Each copy keeps the source child's quantity and is calculated at once, with
                // print state cleared. The parent's totals are not recalculated here, so destRitem
                // needs CalculateTotals afterwards to include the new children.
                var newChr = new RItems(chr, chr.total_qty, destReceipt, true, copyPrinted: false, copyDisplayWeight: false, copyReOrdered: true);

                // setReordered points each copy back at the child it came from and replaces the
                // value copied from the source.
                if (setReordered) {
                    newChr.reorderritemid = chr.id;
                }

                newChr.parentritem = destRitem;
                destRitem.childritems.Add(newChr);
                destReceipt.ritems.Add(newChr);

                // Nothing is written unless requested. Otherwise the new children are only
                // attached in memory, to both the parent and the receipt.
                if (saveNewChildRItems) {
                    newChr.Save(dbScope);
                }
            }
        }

        public static void ChangeChildsTotalMeasure(DbScope dbScope, decimal oldParentRitemTotalMeasure, decimal newParentRitemTotalMeasure,
            RItems destRitem, bool saveOrUpdateChildRItems = false) {
            // Children are scaled in proportion to the parent. Example: a child measure of 2 with
            // the parent going from 1 to 3 becomes 6. A zero old measure gives no ratio, so
            // nothing changes.
            if (oldParentRitemTotalMeasure == 0) {
                return;
            }
            // Each child keeps its share per unit of the old parent measure. All children are
            // rescaled, inactive ones included, with forcedChange, so no change is refused.
            // destRitem's own totals are not recalculated here.
            if (destRitem.childritems != null) {
                foreach (var chr in destRitem.childritems) {
                    decimal oldOneMeasureBase = chr.total_measure / oldParentRitemTotalMeasure;
                    chr.ChangeTotalMeasure(oldOneMeasureBase * newParentRitemTotalMeasure, validateOnly: false, forcedChange: true, calculateTotals: true);
                    // SaveOrUpdate runs per child only when asked.
                    if (saveOrUpdateChildRItems) {
                        chr.SaveOrUpdate(dbScope);
                    }
                }
            }
        }

    //-------------------------------------------------------------------------

        [JsonIgnore, TextJsonIgnore]
        public virtual decimal OneAndChildBruttoNoDiscount => Math.Round(this.total_brutto_no_discount / this.total_qty.Return1When0(), 2);
        /// <summary>
        /// Per-unit share of the modifiers before discount: the unit price including children minus
        /// one_brutto. Example: a no-discount total of 7.50 with qty 3 gives 2.50 per unit, and
        /// with one_brutto 2.00 the children add 0.50. A zero quantity divides by 1.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual decimal OneChildBruttoNoDiscount => OneAndChildBruttoNoDiscount - one_brutto;
        /// <summary>
        /// Netto of the per-unit price including children at this line's own tax rate, so the
        /// children's share is taxed at the parent's rate in this figure.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual decimal OneAndChildNettoNoDiscount => Calc_Netto(OneAndChildBruttoNoDiscount, one_taxrate);




        //-------------------------------------------------------------------------
        public override string name => articlename;
        public virtual string articlename { get; set; }
        public virtual string kitchenname { get; set; }

        /// <summary>
        /// status, type and extype hold the integer values of the nested enums. The *Enum
        /// properties below cast to and from them.
        /// </summary>
        public virtual int status { get; set; }
        public virtual int type { get; set; }
        public virtual int? extype { get; set; }

        /// <summary>
        /// Receipt, kitchen and display printing flags. The modifier constructors copy them from
        /// the act or menu item.
        /// </summary>
        public virtual bool isprint { get; set; }
        public virtual bool iskitchenprint { get; set; }
        public virtual bool isdisplayprint { get; set; }

        /// <summary>
        /// Print timestamps stay null until the matching print happens. The readiness checks below
        /// test them for null to decide what still has to print.
        /// </summary>
        public virtual DateTime? kitchenprinted { get; set; }

        public virtual DateTime? voidkitchenprinted { get; set; }

        public virtual DateTime? changekitchenprinted { get; set; }
        public virtual DateTime? changeaddkitchenprinted { get; set; }
        public virtual DateTime? changevoidkitchenprinted { get; set; }

        /// <summary>
        /// printed and printed_first record receipt printing. KitchenPrintedTimeLocal shows P when
        /// only printed is set.
        /// </summary>
        public virtual DateTime? printed { get; set; }
        public virtual DateTime? printed_first { get; set; }

        public virtual DateTime? voided { get; set; }
        public virtual DateTime? voidprinted { get; set; }

        public virtual DateTime? changed { get; set; }
        public virtual DateTime? calculated { get; set; }
        public virtual int changedvid { get; set; }

        public virtual DateTime? changeprinted { get; set; }
        public virtual int changeprintedvid { get; set; }

        /// <summary>
        /// Set on lines copied from an earlier line. IsAfterReorder tests it.
        /// </summary>
        public virtual Guid? reorderritemid { get; set; }

        /// <summary>
        /// Per-unit prices. SetOnePriceFields keeps them rounded and non-negative, with netto plus
        /// tax equal to brutto.
        /// </summary>
        public virtual decimal one_netto { get; set; }
        public virtual decimal one_brutto { get; set; }
        public virtual decimal one_taxrate { get; set; }
        public virtual decimal one_taxamount { get; set; }

        /// <summary>
        /// Sums over the active modifier children, rebuilt by CalculateTotals. The brutto, netto
        /// and tax sums can be zeroed there by the credit cap, while child_total_qty is kept.
        /// </summary>
        public virtual decimal child_total_netto { get; set; }
        public virtual decimal child_total_brutto { get; set; }
        public virtual decimal child_total_taxamount { get; set; }
        public virtual int child_total_qty { get; set; }
        
        /// <summary>
        /// total_brutto_no_discount includes the child sum. total_brutto adds the signed discount
        /// to it.
        /// </summary>
        public virtual decimal total_brutto_no_discount { get; set; }
        public virtual decimal total_netto { get; set; }
        public virtual decimal total_brutto { get; set; }
        public virtual decimal total_taxamount { get; set; }
        /// <summary>
        /// Signed count. Its sign selects the child-cap branch in CalculateTotals, and SetQtyFields
        /// carries the sign of the measure into it.
        /// </summary>
        public virtual int total_qty { get; set; }

        /// <summary>
        /// After CalculateTotals has run these are signed: negative on sale receipts, positive on
        /// refunds.
        /// </summary>
        public virtual decimal discount_brutto { get; set; }
        public virtual decimal discount_rate { get; set; }

        public virtual string discountcomment { get; set; }
        public virtual string voidedcomment { get; set; }

        /// <summary>
        /// Derived as one_measure times total_qty by CalculateTotals.
        /// </summary>
        public virtual decimal total_measure { get; set; }
        public virtual string measure_type { get; set; }
        public virtual decimal one_measure { get; set; }

        public virtual bool isprintaddcost { get; set; }
        public virtual bool isscale { get; set; }
        /// <summary>
        /// Null means no per-line value. IsFoc then uses the receipt's flag.
        /// </summary>
        public virtual bool? isfoc { get; set; }

        public virtual bool blockdiscount { get; set; }
        public virtual Guid? splitnr { get; set; }
        /// <summary>
        /// Both ids null marks a free modifier and both set marks a normal one. See IsFreeModifier
        /// and IsNormalModifier.
        /// </summary>
        public virtual Guid? modiftempid { get; set; }
        public virtual Guid? modifitemactid { get; set; }
        public virtual bool isstock { get; set; }

        /// <summary>
        /// Grouping fields are copied by the copy constructor and groupbyname is clipped to 64
        /// characters on save.
        /// </summary>
        public virtual Guid? groupbyid { get; set; }
        public virtual string groupbyname { get; set; }
        public virtual int groupbydw { get; set; }

        public virtual bool iskitchenhold { get; set; }

        public virtual bool isconsolidate { get; set; }

        public virtual string descr { get; set; }
        /// <summary>
        /// Starts at 1 and takes the receipt's guest number when a loaded receipt is given.
        /// </summary>
        public virtual int seatnr { get; set; }

        /// <summary>
        /// Commission is either a rate on total_brutto or a fixed amount per measure unit.
        /// CalculateTotals uses the rate whenever it is non-zero.
        /// </summary>
        public virtual decimal one_comm_rate { get; set; }
        public virtual decimal one_comm_brutto { get; set; }
        public virtual decimal total_comm_brutto { get; set; }
        public virtual int commtype { get; set; }

        /// <summary>
        /// Cost totals are computed only for the unit costs that are set. An unset unit cost leaves
        /// its total at its previous value.
        /// </summary>
        public virtual decimal? one_cost_netto { get; set; }
        public virtual decimal? one_cost_brutto { get; set; }

        public virtual decimal? total_cost_netto { get; set; }
        public virtual decimal? total_cost_brutto { get; set; }

        /// <summary>
        /// When set, this price per piece replaces one_brutto times measure as the base total in
        /// CalculateTotals.
        /// </summary>
        public virtual decimal? ringup_barcodeprice { get; set; }
        public virtual int? ringup_by { get; set; }
        public virtual string ringup_data { get; set; }


        /// <summary>
        /// Lazy references. Many read-only properties below check IsInit before reading through
        /// them and return null or a default otherwise.
        /// </summary>
        public virtual Receipts receipt { get; set; }
        public virtual Articles article { get; set; }
        public virtual RItems parentritem { get; set; }
        public virtual PriceLevels pricelvl { get; set; }
        public virtual Sessions ringup_session { get; set; }
        public virtual Users voideduser { get; set; }
        public virtual Users voidedexeuser { get; set; }
        public virtual DeleteCodes deletecode { get; set; }
        public virtual Discounts discount { get; set; }
        public virtual Users discountuser { get; set; }
        public virtual Users discountexeuser { get; set; }

        /// <summary>
        /// These three references are not copied by the copy constructor.
        /// </summary>
        public virtual RPayments surcharge_rpayment { get; set; }
        public virtual PriceLevels charge_pricelvl { get; set; }
        public virtual Customers charge_customer { get; set; }

        public virtual Users commuser { get; set; }


        /// <summary>
        /// Child lines such as modifiers. CalculateTotals sums only the active modifiers among
        /// them.
        /// </summary>
        public virtual ISet<RItems> childritems { get; set; }
        public virtual ISet<SecLogs> seclogs { get; set; }


        //--NOT MAPPED--

        [JsonIgnore, TextJsonIgnore]
        public virtual RItemStatus statusEnum {
            // A plain cast: an integer with no matching member still converts without error.
            get => (RItemStatus) status;
            set => status = (int) value;
        }

        [JsonIgnore, TextJsonIgnore]
        public virtual RItemType typeEnum {
            get => (RItemType) type;
            set => type = (int) value;
        }

        [JsonIgnore, TextJsonIgnore]
        public virtual RItemExType? extypeEnum {
            // Null maps to null in both directions, so a line without an extended type keeps a
            // null column.
            get => (extype == null ? (RItemExType?) null : (RItemExType) extype.Value);
            set => extype = (value == null ? (int?) null : (int) value);
        }

        [JsonIgnore, TextJsonIgnore]
        public virtual RItemRingupBy? ringup_byEnum {
            get => (ringup_by == null ? (RItemRingupBy?) null : (RItemRingupBy) ringup_by.Value);
            set => ringup_by = (value == null ? (int?) null : (int) value);
        }

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsActiveStatus => statusEnum == RItemStatus.Active;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsVoidedStatus => statusEnum == RItemStatus.Voided;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsDeletedStatus => statusEnum == RItemStatus.Deleted;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsItemType => typeEnum == RItemType.Item;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsModifierType => typeEnum == RItemType.Modifier;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsItemOrModifierType => IsItemType || IsModifierType;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsKitchenNoteType => typeEnum == RItemType.KitchenNote;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsLabelType => typeEnum == RItemType.Label;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsKitchenNoteOrLabelType => IsKitchenNoteType || IsLabelType;

        /// <summary>
        /// GetValueOrDefault turns null into 0, which matches no member, so a line without an
        /// extended type is never a surcharge or fee.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsExTypeSurcharge => extypeEnum.GetValueOrDefault() == RItemExType.Surcharge;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsExTypePriceLevelFee => extypeEnum.GetValueOrDefault() == RItemExType.PriceLevelFee;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsExTypeCustomerFee => extypeEnum.GetValueOrDefault() == RItemExType.CustomerFee;

        [JsonIgnore, TextJsonIgnore]
        public virtual string StatusDisplay => statusEnum.ToString().SpaceULcase();

        [JsonIgnore, TextJsonIgnore]
        public virtual string TypeDisplay => typeEnum.ToString().SpaceULcase();

        [JsonIgnore, TextJsonIgnore]
        public virtual string extypeDisplay => extypeEnum.ToString().SpaceULcase();

        [JsonIgnore, TextJsonIgnore]
        public virtual RItemCommissionType commtypeEnum {
            get => (RItemCommissionType) commtype;
            set => commtype = (int) value;
        }

        //------------------------------------

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsAlcohol => article.IsInit() && article.IsAlcohol;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsActiveStatus_NotKitchenPrinted => IsActiveStatus && kitchenprinted == null;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsVoidedStatus_KitchenPrinted => IsVoidedStatus && kitchenprinted != null;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsVoidedStatus_KitchenPrinted_NotVoidKitchenPrinted => IsVoidedStatus_KitchenPrinted && voidkitchenprinted == null;


        //------------------------------------

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsParent => parentritem == null;

        /// <summary>
        /// A line counts as a parent whenever parentritem is null, even with no children. IsChild
        /// is its exact opposite.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsChild => parentritem != null;


        [JsonIgnore, TextJsonIgnore]
        public virtual bool HasChilds => childritems != null && !childritems.IsEmpty();

        /// <summary>
        /// Returns -1 when the child set is not initialised, so callers can tell an unloaded set
        /// from an empty one.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual int ChildsCount => !childritems.IsInit() ? -1 : childritems.Count;

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? ParentRItemId => parentritem.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string ParentRItemArticleName => !parentritem.IsInit() ? null : parentritem.articlename;

        [JsonIgnore, TextJsonIgnore]
        public virtual int? ParentRItemDisplayWeight => !parentritem.IsInit() ? (int?) null : parentritem.displayweight;

        [JsonIgnore, TextJsonIgnore]
        public virtual string ParentRItemArticleNameWithDW => !parentritem.IsInit() ? null : $"{ParentRItemArticleName} (Index {ParentRItemDisplayWeight})";


        //------------------------------------

        [JsonIgnore, TextJsonIgnore]
        public virtual bool HasArticle => article != null;

        /// <summary>
        /// Falls back to articlename when kitchenname is null or empty.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual string KitchenName => !kitchenname.IsNotNOE() ? articlename : kitchenname;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool ArticleAreDevGroupsSet => article.IsInit() && article.AreDevGroupsSet;

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? ArticleId => article.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string ArticleEntName => article.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsActiveStatusItemType => IsActiveStatus && IsItemType;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsActiveStatusItemTypeParent => IsActiveStatusItemType && IsParent;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsActiveStatusItemTypeHasArticle => IsActiveStatusItemType && HasArticle;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsActiveParentExTypeSurcharge => IsActiveStatus && IsParent && IsExTypeSurcharge;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsActiveParentExTypeCustomerFee => IsActiveStatus && IsParent && IsExTypeCustomerFee;

        [JsonIgnore, TextJsonIgnore]
        public virtual long? ArticleBarcode => !article.IsInit() ? (long?) null : article.barcode;

        [JsonIgnore, TextJsonIgnore]
        public virtual int? ArticlePlu =>  !article.IsInit() ? (int?) null : article.plu;
        
        [JsonIgnore, TextJsonIgnore]
        public virtual int? ArticleFreeModifMaxQty => !article.IsInit() ? (int?) null : article.freemodif_maxqty;

        [JsonIgnore, TextJsonIgnore]
        public virtual string ArticleOrginCode => !article.IsInit() ? null : article.orgincode;

        [JsonIgnore, TextJsonIgnore]
        public virtual string ArticleLoyaltyCode => !article.IsInit() ? null : article.loyaltycode;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool ArticleIsDescrPrint => !article.IsInit() ? false : article.isdescrprint;

        /// <summary>
        /// With no article the description counts as kitchen-printable, unlike ArticleIsDescrPrint,
        /// which defaults to false.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool ArticleIsDescrKitchenPrint => !article.IsInit() ? true : article.isdescrkitchenprint;


        /// <summary>
        /// The first non-null code wins: loyalty code, PLU, barcode, article id, then the line's
        /// own id. Example: an article with no loyalty code and PLU 42 gives "42". Only null values
        /// fall through.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual string LbProductCode => ArticleLoyaltyCode
            ?? ArticlePlu?.ToString()
            ?? ArticleBarcode?.ToString()
            ?? ArticleId?.ToString()
            ?? this.id.ToString();


        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? ArticleGroupId => !article.IsInit() ? (Guid?) null : article.GroupId;

        [JsonIgnore, TextJsonIgnore]
        public virtual string ArticleGroupName => !article.IsInit() ? null : article.GroupName;

        [JsonIgnore, TextJsonIgnore]
        public virtual int? ArticleGroupNr => !article.IsInit() ? (int?) null : article.GroupNr;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool ArticleGroupIsLabelReport => !article.IsInit() ? false : article.GroupIsLabelReport;

        [JsonIgnore, TextJsonIgnore]
        public virtual string ArticleGroupLoyaltyCode => !article.IsInit() ? null : article.GroupLoyaltyCode;


        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? ArticleDepartmentId => !article.IsInit() ? (Guid?) null : article.DepartmentId;

        [JsonIgnore, TextJsonIgnore]
        public virtual string ArticleDepartmentName => !article.IsInit() ? null : article.DepartmentName;


        [JsonIgnore, TextJsonIgnore]
        public virtual string ArticleDevGroupNames => !article.IsInit() ? null : article.AllDevGroupsNames;


        //------------------------------------

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid ReceiptId => receipt.GetId();

        [JsonIgnore, TextJsonIgnore]
        public virtual string ReceiptNumber => !receipt.IsInit() ? null : receipt.Number;

        [JsonIgnore, TextJsonIgnore]
        public virtual string ReceiptUrlEntityId => !receipt.IsInit() ? null : receipt.urlEntityId;
     

        //------------------------------------

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? DeleteCodeId => deletecode.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string DeleteCodeName => deletecode.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? DiscountId => discount.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string DiscountName => discount.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual string DiscountReceiptName => !discount.IsInit() ? null : (!discount.receiptname.IsNotNOE() ? discount.name : discount.receiptname);

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? DiscountUserId => discountuser.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string DiscountUserName => discountuser.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual string DiscountUserReportName => !discountuser.IsInit() ? null : discountuser.ReportName;

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? DiscountExeUserId => discountexeuser.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string DiscountExeUserName => discountexeuser.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual string DiscountExeUserReportName => !discountexeuser.IsInit() ? null : discountexeuser.ReportName;

        [JsonIgnore, TextJsonIgnore]
        public virtual int? DiscountDisplayweight => !discount.IsInit() ? (int?) null : discount.displayweight;


        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? VoidedUserId => voideduser.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string VoidedUserName => voideduser.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual string VoidedUserReportName => !voideduser.IsInit() ? null : voideduser.ReportName;

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? VoidedExeUserId => voidedexeuser.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string VoidedExeUserName => voidedexeuser.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual string VoidedExeUserReportName => !voidedexeuser.IsInit() ? null : voidedexeuser.ReportName;

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? CommUserId => commuser.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string CommUserName => commuser.GetNameInit();

        /// <summary>
        /// The line's own commission user wins. Otherwise the receipt's executing commission user
        /// is used, or null when the receipt is not loaded.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual Users CommUserExe => this.commuser ?? ReceiptCommUserExe;

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? CommUserExeId => CommUserExe.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string CommUserExeName => CommUserExe.GetNameInit();

        /// <summary>
        /// With no commission user the priority falls back to 3.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual int CommUserExePrio => !CommUserExe.IsInit() ? 3 : CommUserExe.comm_prio;

        [JsonIgnore, TextJsonIgnore]
        public virtual decimal? CommUserExeRate => !CommUserExe.IsInit() ? (decimal?) null : CommUserExe.comm_rate;


        [JsonIgnore, TextJsonIgnore]
        public virtual Users ReceiptCommUserExe => !receipt.IsInit() ? null : receipt.CommUserExe;


        /// <summary>
        /// The line's own price level wins over the receipt's. The modifier constructors price
        /// their lines through this property.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual PriceLevels PriceLevelExe => pricelvl ?? ReceiptPriceLevel;

        [JsonIgnore, TextJsonIgnore]
        public virtual string PriceLevelExeName => PriceLevelExe.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual PriceLevels ReceiptPriceLevel => !receipt.IsInit() ? null : receipt.pricelvl;

        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? PriceLevelId => pricelvl.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string PriceLevelName => pricelvl.GetNameInit();

        [JsonIgnore, TextJsonIgnore]
        public virtual string PriceLevelPrefix => !pricelvl.IsInit() ? null : pricelvl.printprefix;

        [JsonIgnore, TextJsonIgnore]
        public virtual string PriceLevelSuffix => !pricelvl.IsInit() ? null : pricelvl.printsuffix;

        /// <summary>
        /// The new-line flags default to false when no price level is loaded, while the prefix and
        /// suffix strings default to null.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool PriceLevelSuffixNL => pricelvl.IsInit() && pricelvl.printsuffix_nl;

        [JsonIgnore, TextJsonIgnore]
        public virtual string PriceLevelKitchenPrefix => !pricelvl.IsInit() ? null : pricelvl.printkitchenprefix;

        [JsonIgnore, TextJsonIgnore]
        public virtual string PriceLevelKitchenSuffix => !pricelvl.IsInit() ? null : pricelvl.printkitchensuffix;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool PriceLevelKitchenSuffixNL => pricelvl.IsInit() && pricelvl.printkitchensuffix_nl;


        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? ChargeCustomerId => charge_customer.GetIdNullable();

        [JsonIgnore, TextJsonIgnore]
        public virtual string ChargeCustomerName => charge_customer.GetNameInit();


        /// <summary>
        /// A non-null line value wins even when false, so a false on the line overrides a true
        /// receipt flag.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsFoc => this.isfoc ?? (receipt.IsInit() && receipt.isfoc);

       
        [JsonIgnore, TextJsonIgnore]
        public virtual Guid? RingupSessionUserId => ringup_session.IsInit() ? ringup_session.UserId : (Guid?) null;

        [JsonIgnore, TextJsonIgnore]
        public virtual string RingupSessionUserName => ringup_session.IsInit() ? ringup_session.UserName : null;

        [JsonIgnore, TextJsonIgnore]
        public virtual int? RingupSessionCRNR => ringup_session.IsInit() ? ringup_session.CRNR : (int?) null;


        /// <summary>
        /// A modifier with only one of the two ids set is neither free nor normal.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsFreeModifier => IsModifierType && modiftempid == null && modifitemactid == null;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsNormalModifier => IsModifierType && modiftempid != null && modifitemactid != null;

        /// <summary>
        /// Counts active free modifiers among the children. The result is 0 when the set is not
        /// loaded.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual int ChildRItemsFreeModifsCount => !childritems.IsInit() ? 0 : childritems.Count(i => i.IsActiveStatus && i.IsFreeModifier);

        /// <summary>
        /// Joins the comments of the loaded log entries with semicolons. The result is null when
        /// the set is not loaded.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual string SecLogsComments => !seclogs.IsInit() ? null : string.Join(";", seclogs.Where(s => s.IsInit()).Select(s => s.comment));


        //----times--

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? kitchenprintedLocal => kitchenprinted.ToLocalTime();


        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? voidkitchenprintedLocal => voidkitchenprinted.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? changekitchenprintedLocal => changekitchenprinted.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? changeaddkitchenprintedLocal => changeaddkitchenprinted.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? changevoidkitchenprintedLocal => changevoidkitchenprinted.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? printedLocal => printed.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? printed_firstLocal => printed_first.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? voidedLocal => voided.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? voidprintedLocal => voidprinted.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? changeprintedLocal => changeprinted.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? changedLocal => changed.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual DateTime? calculatedLocal => calculated.ToLocalTime();

        [JsonIgnore, TextJsonIgnore]
        public virtual string RingupByDisplay => ringup_byEnum?.ToString().SpaceULcase();


        /// <summary>
        /// The line counts as held when either its own flag or the receipt's flag is set.
        /// KitchenPrintedTimeLocal shows *HOLD* in that case until it is sent.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsKitchenHold => iskitchenhold || (receipt.IsInit() && receipt.iskitchenhold);

        //kitchenprinted utc requried
        [JsonIgnore, TextJsonIgnore]
        public virtual string KitchenPrintedTimeLocal =>
            kitchenprinted?.ToLocalTime().ToString("hh:mm tt")
            ?? (IsKitchenHold ? "*HOLD*" : null)
            ?? (printed != null ? "P" : null);


        /// <summary>
        /// Void send time in the same 12-hour format with the current culture's AM/PM designator.
        /// It stays null until the void is sent to the kitchen.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual string VoidKitchenPrintedTimeLocal => voidkitchenprinted?.ToLocalTime().ToString("hh:mm tt");


        /// <summary>
        /// Renders the line with its children through the receipt formatter. Each read builds the
        /// string again.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual string ArticleNameWithChildsInvoice => Print2String.Receipt2String_RItem(this, null, LType.NONE, LOutput.Printer, true, null, false, false, false, false);


        /// <summary>
        /// Example: rate -0.15 with amount -1.50 shows "-15% (-1.50)", and a fixed discount of
        /// -2.00 shows "-2.00". N2 adds group separators in the current culture.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual string DiscountInvoice => 
            this.discount_rate == 0
                ? $"{this.discount_brutto:N2}"
                : $"{this.discount_rate:0.###%} ({this.discount_brutto:N2})";



        /// <summary>
        /// Sent and printed states rest only on whether the kitchen and receipt timestamps are
        /// null.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsBeforeSend => kitchenprinted == null;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsBeforePrint => printed == null;

        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsBeforeSendAndBeforePrint => IsBeforeSend && IsBeforePrint;

        /// <summary>
        /// True for lines copied from an earlier line with reorderritemid set, as CopyActiveChilds
        /// does.
        /// </summary>
        [JsonIgnore, TextJsonIgnore]
        public virtual bool IsAfterReorder => this.reorderritemid != null;






        /// <summary>
        /// reSendKitchen lifts only the already-sent test. The line must still be active, marked
        /// for kitchen printing, and have ArticleAreDevGroupsSet true.
        /// </summary>
        public virtual bool IsReadyForKitchenPrint(bool reSendKitchen = false) {
            return 
                iskitchenprint 
                && IsActiveStatus
                && (reSendKitchen || kitchenprinted == null)
                && ArticleAreDevGroupsSet;
        }

        /// <summary>
        /// A line voided before it was ever sent never needs a kitchen void print, and one already
        /// void-printed is not printed twice.
        /// </summary>
        public virtual bool IsReadyForKitchenVoidPrint() {
            return
                iskitchenprint
                && IsVoidedStatus
                && kitchenprinted != null
                && voidkitchenprinted == null
                && ArticleAreDevGroupsSet;
        }

        /// <summary>
        /// True when a sent active line has children whose kitchen state changed: a voided child
        /// already sent but not yet void-printed, or an active child not yet sent.
        /// </summary>
        public virtual bool IsReadyForKitchenModifierChangePrint() {
            return
                iskitchenprint &&
                IsActiveStatus &&
                kitchenprinted != null &&
                ArticleAreDevGroupsSet &&
                childritems.IsInit() &&
                childritems.Any(c =>
                    c.iskitchenprint &&
                    (
                        (c.IsVoidedStatus && c.kitchenprinted != null && c.voidkitchenprinted == null) ||
                        (c.IsActiveStatus && c.kitchenprinted == null)
                    )
                );
        }


        /// <summary>
        /// Unless inclBeforeSendBeforePrint is set, a void prints on the receipt only when it also
        /// qualifies for a kitchen void print.
        /// </summary>
        public virtual bool IsReadyForReceiptVoidPrint(bool inclBeforeSendBeforePrint = false) {
            return
                IsVoidedStatus
                && voidprinted == null
                && (inclBeforeSendBeforePrint || IsReadyForKitchenVoidPrint());
        }

        /// <summary>
        /// Needs an active line not yet change-printed, with at least one child whose changed
        /// timestamp is set. inclBeforeSendBeforePrint lifts only the kitchen condition.
        /// </summary>
        public virtual bool IsReadyForReceiptModifierChangePrint(bool inclBeforeSendBeforePrint = false) {
            return
                IsActiveStatus
                && changeprinted == null
                && (inclBeforeSendBeforePrint || IsReadyForKitchenModifierChangePrint())
                && (childritems.IsInit() && childritems.Any(c => c.changed != null));
        }




        



        //-------------------------------------------------------------------------

        public virtual bool ChangeTotalMeasure(decimal newTotalMeasure, bool validateOnly, bool forcedChange, bool calculateTotals = true) {
            // Changes quantity while keeping the unit measure where possible. With validateOnly
            // set it only reports whether the change would be allowed. A non-whole multiple of a
            // packed or scale measure is refused unless forcedChange is set. In that case the line
            // is re-split as a single measure.
            newTotalMeasure = Math.Round(newTotalMeasure, 3);

            // This branch covers lines that carry a unit measure beside their count, and scale
            // lines.
            if ((total_qty != 1 && one_measure != 1) || isscale) {
                // Example: one_measure 0.5 with a new total of 1.5 gives remainder 0, so the new
                // quantity is 3. A new total of 1.3 is refused unless forced.
                if (newTotalMeasure % one_measure % 1 != 0) { //fractional part not empty number
                    // A refused change returns before anything is touched, so validateOnly and a
                    // real call agree on the outcome.
                    if (!forcedChange) {
                        return false;
                    }

                    if (validateOnly) {
                        return true;
                    }

                    // Forced re-split. Example: 1.3 on a non-scale line with a 0.5 unit becomes
                    // qty 1 of 1.3.
                    SetQtyFields(newTotalMeasure, isScale: isscale);

                } else {
                    if (validateOnly) {
                        return true;
                    }

                    // The count is the new total over the unit measure, and one_measure itself is
                    // kept. The int cast truncates the quotient toward zero.
                    var newQty = (int) (newTotalMeasure / one_measure.Return1When0());
                    SetQtyFields(this.one_measure, newQty, isScale: isscale);
                }

            } else {
                // Lines with qty 1 or a unit measure of 1, and not scale, are re-split from the
                // new total. Example: qty 3 of 1 changed to 5 gives qty 5 of 1, and qty 1 of 0.5
                // changed to 1.5 gives qty 1 of 1.5.
                if (validateOnly) {
                    return true;
                }
                SetQtyFields(newTotalMeasure, isScale: isscale);
            }

            // Totals are recalculated only on a real change and when asked. validateOnly calls
            // have already returned.
            if (calculateTotals) {
                CalculateTotals();
            }
            return true;
        }


        /// <summary>
        /// Recomputes all derived totals from the unit fields and the active modifier children. It
        /// needs an initialised receipt and child set, and throws otherwise. The children must be
        /// calculated first, because their totals are summed as they stand.
        /// </summary>
        public virtual void CalculateTotals(int? totalQty = null) {
            // Both checks run before any field changes, so a failed call leaves the line
            // untouched.
            if (!EntityHelper.IsInit(this.receipt)) {
                throw new Exception($"Unable caluclate item ([receipt] not initialized!)");
            }

            if (!EntityHelper.IsInit(this.childritems)) {
                throw new Exception($"Unable caluclate modifier totals ([childritems] not initialized!)");
            }

            // An explicit count replaces total_qty before anything is derived from it.
            if (totalQty != null) {
                total_qty = totalQty.Value;
            }

            // Child sums are cleared and rebuilt on every call, so repeated calls never add
            // children twice.
            child_total_brutto = 0;
            child_total_netto = 0;
            child_total_taxamount = 0;
            child_total_qty = 0;
            if (EntityHelper.IsInit(childritems)) {
                // Only active modifier children count. Kitchen notes, labels and voided children
                // add nothing.
                foreach (var c in childritems.Where(c => c.IsActiveStatus && c.IsModifierType)) {
                    this.child_total_brutto += c.total_brutto;
                    this.child_total_netto += c.total_netto;
                    this.child_total_taxamount += c.total_taxamount;
                    this.child_total_qty += c.total_qty;
                }
            }

            // The measure is made positive, so any sign is carried by total_qty alone.
            one_measure = Math.Abs(one_measure);
            one_measure = Math.Round(one_measure, 3);
            // Example: one_measure 0.25 with total_qty 4 gives total_measure 1.00.
            total_measure = one_measure * total_qty;

            // Re-normalises the unit prices and rebuilds unit netto and tax from them.
            SetOnePriceFields(one_brutto, one_taxrate);

            if (this.ringup_barcodeprice != null) {
                // Example: barcode price 4.99 with qty 2 gives 9.98, whatever the weight on the
                // line.
                this.ringup_barcodeprice = Math.Abs(Math.Round(this.ringup_barcodeprice.Value, 2));
                // A barcode price is the price per piece, so it is multiplied by the count rather
                // than by the weight measure.
                this.total_brutto_no_discount = this.ringup_barcodeprice.Value * total_qty;

            } else {
                // Example: a unit price of 8.00 and 0.375 kg gives 3.00.
                this.total_brutto_no_discount = Math.Round(this.one_brutto * this.total_measure, 2);
            }




            // A modifier credit that would wipe out or flip the parent's price is dropped. With a
            // positive quantity this covers negative children at or above the parent total. With a
            // negative quantity it covers positive children at or above the parent's absolute
            // total.
            if (total_qty >= 0) {
                if (child_total_brutto < 0 && Math.Abs(child_total_brutto) >= this.total_brutto_no_discount) {
                    child_total_brutto = 0;
                    child_total_netto = 0;
                    child_total_taxamount = 0;
                }
            } else if (total_qty < 0 && child_total_brutto > 0 && child_total_brutto >= Math.Abs(this.total_brutto_no_discount)) {
                child_total_brutto = 0;
                child_total_netto = 0;
                child_total_taxamount = 0;
            }




            // Children are added after the cap check, so a dropped credit never reaches the total.
            // Example: parent 5.00 with children at -6.00 stays 5.00 with no child share.
            this.total_brutto_no_discount += child_total_brutto;

            // Discount rules for items and modifiers. The discount is capped at the line total and
            // at 100%. A non-zero rate wins and sets the amount again on every call, so the
            // discount follows price changes. The sign is negative on sale receipts and positive
            // on refunds.
            if (IsItemOrModifierType) { //recalculate discount percentage always, in case totalprice change

                //discount cannot be greater than total
                discount_brutto = Math.Min(Math.Abs(total_brutto_no_discount), Math.Abs(discount_brutto));

                //discount cannot be greater than 100%
                discount_rate = Math.Min(1, Math.Abs(discount_rate));

                // by percent - prio
                discount_rate = Math.Round(discount_rate, 5);
                // Example: a total of 10.00 at rate 0.15 gives 1.50, stored as -1.50 on a sale.
                discount_brutto = (discount_rate != 0 ? Math.Round(total_brutto_no_discount * discount_rate, 2) : Math.Round(discount_brutto, 2));

                // The receipt's refund type alone picks the sign, whatever the sign of the line's
                // quantity.
                if (this.receipt.IsRefundType) {
                    discount_rate = Math.Abs(discount_rate);
                    discount_brutto = Math.Abs(discount_brutto);
                } else {
                    // Example: a sale line with rate 0.1 stores -0.1, and a refund line stores
                    // 0.1.
                    discount_rate = -Math.Abs(discount_rate);
                    discount_brutto = -Math.Abs(discount_brutto);
                }

            } else { //other not discountable rItems
                // Kitchen notes and labels never carry a discount, and any stored value is
                // cleared.
                discount_rate = 0;
                discount_brutto = 0;
            }


            // Example: 10.00 with discount -1.50 gives 8.50.
            total_brutto = total_brutto_no_discount + discount_brutto;

            // Netto and tax of the whole line, children included, use this line's tax rate.
            total_netto = Calc_Netto(total_brutto, one_taxrate);
            total_taxamount = Calc_TaxAmount_ByBrutto(total_netto, total_brutto);


            // Rate and fixed amount are rounded in place, to 5 and 2 places, before use.
            this.one_comm_rate = Math.Round(this.one_comm_rate, 5);
            this.one_comm_brutto = Math.Round(this.one_comm_brutto, 2);
            // A commission rate applies to the discounted total. Otherwise the fixed per-unit
            // commission times total_measure is used. The result is then capped at the line total.
            this.total_comm_brutto = (this.one_comm_rate != 0 ? Math.Round(total_brutto * this.one_comm_rate, 2) : Math.Round(this.total_measure * this.one_comm_brutto, 2));

            // The cap compares magnitudes and then takes total_brutto with its sign. Example: a
            // fixed 2.00 per unit on 3 units gives 6.00, capped to a line total of 5.00.
            if (Math.Abs(total_comm_brutto) > Math.Abs(this.total_brutto)) {
                total_comm_brutto = this.total_brutto;
            }


            // Cost scales with the measure rather than the count. Example: a 0.375 kg line with
            // unit cost 8.00 costs 3.00.
            if (one_cost_brutto != null) {
                total_cost_brutto = Math.Round(one_cost_brutto.Value * total_measure, 2);
            }
            if (one_cost_netto != null) {
                total_cost_netto = Math.Round(one_cost_netto.Value * total_measure, 2);
            }

            // Stamps the time of the last calculation with the clock helper's UTC value.
            calculated = ClockHelper.ClockSqlUTC;
        }






        public static decimal Calc_Netto(decimal one_brutto, decimal one_taxrate) {
            // Netto is brutto divided by (1 + rate). Example: 12.10 at 0.21 gives 10.00. A rate of
            // -1 would make the divisor zero, so it is replaced with 1.
            return Math.Round(one_brutto / (1 + one_taxrate).Return1When0(), 2);
        }

        /// <summary>
        /// Tax from netto and rate, rounded on its own. It can differ by a cent from the
        /// brutto-based method. Example: brutto 1.01 at 0.21 gives netto 0.83, tax 0.18 by brutto
        /// but 0.17 by rate.
        /// </summary>
        public static decimal Calc_TaxAmount_ByRate(decimal one_netto, decimal one_taxrate) { //nettoTax
            return Math.Round(one_netto * one_taxrate, 2);
        }

        public static decimal Calc_TaxAmount_ByBrutto(decimal one_netto, decimal one_brutto) { //bruttoTax
            // Tax is the brutto minus the rounded netto, so netto plus tax always equals brutto
            // exactly.
            return one_brutto - one_netto;
        }



        //-------------------------------------------------------------------------

        public virtual void SetVoidedStatus(RItemStatus ritemStatus, DeleteCodes deleteCode, string deleteCodeComment, DateTime voidedUTC, Users voidedUser, Users voidedExeUser = null) {
            // The status is applied as given, whether voided or deleted. voidedExeUser defaults to
            // null and overwrites any earlier value.
            statusEnum = ritemStatus;
            deletecode = deleteCode;
            voidedcomment = deleteCodeComment;
            voided = voidedUTC;
            voideduser = voidedUser;
            voidedexeuser = voidedExeUser;

            if (isstock) {
                // Once voided, a stock line stays stock only if it was already sent to the kitchen
                // and the delete code (if any) counts as consumed.
                isstock = (kitchenprinted != null && (deleteCode == null || deleteCode.isconsumed));
            }
        }

        //-------------------------------------------------------------------------





        //-------------------------------------------------------------------------

        public static IList<RItems> PrepareChildRItemsFromIA(Receipts receipt, PriceLevels ritemPriceLevel, Sessions ringupSession,
        ModifTemplates buyModifTemp, 
        IList<(ModifItemActs ia, decimal? qty)> buyModifItemActs, bool isFreeModif,
        decimal buyMeasure, decimal? buyOneBrutto = null, string overrideReceiptName = null) {

            // Builds modifier children for one parent in five passes over one ordered list: one
            // line per chosen act, free weight, category maximum discount, category minimum
            // filler, then NO lines. Keys record the act each line came from, and NO lines and
            // synthetic MIN lines carry a null key. The lines are not attached to any parent here.
            var newChildRItemsIA = new List<KeyValuePair<ModifItemActs, RItems>>();

            if (buyModifItemActs.IsNotNOE()) {
                foreach (var (ia, qtyValue) in buyModifItemActs) {
                    // A null per-act quantity falls back to the parent's measure.
                    var qty = qtyValue ?? buyMeasure;
                    // Each line is calculated at once, so the later passes can read its
                    // total_brutto.
                    var rt = new RItems(receipt, ritemPriceLevel, ringupSession,
                        ia, isFreeModif, tag: null,
                        buyTotalMeasure: qty, buyOneBrutto: buyOneBrutto, overrideReceiptName: overrideReceiptName);
                    rt.CalculateTotals();

                    newChildRItemsIA.Add(new KeyValuePair<ModifItemActs, RItems>(ia, rt));
                }
            }

            //add childs by free weight 
            if (EntityHelper.IsInit(buyModifTemp) && buyModifTemp.modifcats.IsInitNotEmpty()) {
                // Categories are handled in display order, each against the lines built from its
                // own acts.
                foreach (var modifCat in buyModifTemp.modifcats.Where(c => c.IsInit()).OrderBy(c => c.displayweight)) {
                    // Only lines from plain items (no action) that use free weight and still carry
                    // a price can be made free.
                    var crItems = newChildRItemsIA.Where(kv => kv.Key != null && kv.Key.ModifCatId == modifCat.id && kv.Key.modifaction == null && kv.Key.modifitem.usefreeweight && kv.Value.total_brutto != 0).ToList();
                    if (crItems.IsNOE()) {
                        continue;
                    }

                    // Items are walked in grid order (row, then column). Each free-weight item
                    // that is not itself selected makes up to freeweight of the selected priced
                    // lines free.
                    foreach (var modifItem in EntityHelper.GetInitOrEmpty(modifCat.modifitems).Where(m => m.IsInit() && m.BaseModifItemAct.IsInit() && m.freeweight > 0).OrderBy(m => m.posy).ThenBy(m => m.posx)) {
                        var modifItemBaseIa = modifItem.BaseModifItemAct;

                        if (!newChildRItemsIA.Any(kv => kv.Key?.id == modifItemBaseIa.id)) {
                            // Lines already made free by an earlier item drop out, so free weight
                            // is never granted twice on one line.
                            crItems.RemoveAll(kv => kv.Value.total_brutto == 0);

                            //all free already selected
                            if (crItems.IsNOE()) {
                                break;
                            }

                            //replace price by 0.00, and update total_brutto
                            var freeWeight = modifItem.freeweight.Value;
                            // Zeroes at most freeWeight lines. Example: freeweight 2 with 3 priced
                            // lines leaves the third line charged.
                            for (int remaining = freeWeight, i = 0; i < crItems.Count && remaining > 0; remaining--, i++) {
                                var rii = crItems[i];
                                var rt = rii.Value;

                                // The unit price is zeroed and the tax rate kept. CalculateTotals
                                // then makes total_brutto 0, which the RemoveAll above uses to
                                // skip the line for the next item.
                                rt.SetOnePriceFields(0, rt.one_taxrate);
                                rt.CalculateTotals();
                            }
                        }
                    }
                }
            }

            //grupovanie i diskouvanie kategorii
            foreach (var kvCatIndex in newChildRItemsIA.GroupBy(kv => kv.Key.ModifCatId)) {
                // Any line of the group gives the category, since all lines in it share one
                // category id.
                var kv = kvCatIndex.First();

                var modifCat = kv.Key.ModifItemCat;
                if (!EntityHelper.IsInit(modifCat)) {
                    continue;
                }

                // Category maximum cap: the lowest of the category's own total_brutto_max and the
                // prices of items flagged ismodifcat_total_brutto_max. Min() over nullable
                // decimals skips nulls and gives null only when every value is null. In that case
                // the category is skipped.
                var minPrice = EntityHelper.GetInitOrEmpty(modifCat.modifitems)
                    .Where(m => EntityHelper.IsInit(m) && m.ismodifcat_total_brutto_max && EntityHelper.IsInit(m.BaseModifItemAct))
                    .Select(m => m.BaseModifItemAct.GetPrice(ritemPriceLevel ?? receipt.pricelvl)?.brutto)
                    .Append(modifCat.total_brutto_max)
                    .Min();

                // Neither a capped item price nor a category maximum is set, so the category gets
                // no discount.
                if (minPrice == null) {
                    continue;
                }

                // The cap scales with the parent measure. Example: cap 3.00 with buyMeasure 2
                // gives a limit of 6.00. If the selected modifiers sum to 7.50, 1.50 is spread as
                // discount.
                var totalModifsBruttoMax = Math.Abs(minPrice.Value * buyMeasure);
                // The sum is taken after free weight, so zeroed lines add 0 to the selection.
                var catRtSelectedBruttoSum = Math.Abs(kvCatIndex.Sum(k => k.Value.total_brutto));
                // Example: a limit of 6.00 with a selection of 5.00 gives -1.00, so no discount
                // applies.
                var discountMaxBrutto = catRtSelectedBruttoSum - totalModifsBruttoMax;

                if (discountMaxBrutto <= 0) {
                    continue;
                }

                discountMaxBrutto = Math.Abs(discountMaxBrutto);
                // The excess discount goes to the category's modifiers in list order. Each
                // CalculateTotals clamps discount_brutto to that line's own total, so any
                // remainder carries on to the next line.
                foreach (var kvRt in kvCatIndex) { //discount only modifiers discountable
                    var rt = kvRt.Value;
                    // Lines that are free, not modifiers, or whose measure is not positive are
                    // skipped. For a refund receipt the measure is sign-reversed first.
                    if (!rt.IsModifierType || rt.total_brutto == 0 || StandardPure.MathHelper.ReturnReversed(rt.total_measure, receipt.IsRefundType) <= 0) {
                        continue;
                    }

                    // A positive amount is handed in. CalculateTotals clamps it to the line total
                    // and gives it the receipt's sign. Example: a 1.50 excess over lines of 1.00
                    // and 2.00 gives -1.00 on the first and -0.50 on the second.
                    rt.discount_brutto = discountMaxBrutto;
                    rt.CalculateTotals();

                    discountMaxBrutto -= Math.Abs(rt.discount_brutto);
                    if (discountMaxBrutto <= 0) {
                        break;
                    }
                }
            }

            if (EntityHelper.IsInit(buyModifTemp) && buyModifTemp.modifcats.IsInitNotEmpty()) {

                //MIN for step modifiers 
                foreach (var modifCat in buyModifTemp.modifcats.Where(c => c.IsInit()).OrderBy(c => c.displayweight)) {
                    // Category minimum floor: the highest of the category's total_brutto_min and
                    // the prices of items flagged ismodifcat_total_brutto_min. Max() also ignores
                    // nulls.
                    var minPrice = EntityHelper.GetInitOrEmpty(modifCat.modifitems)
                        .Where(m => m.IsInit() && m.ismodifcat_total_brutto_min && m.BaseModifItemAct.IsInit())
                        .Select(m => m.BaseModifItemAct.GetPrice(ritemPriceLevel ?? receipt.pricelvl)?.brutto)
                        .Append(modifCat.total_brutto_min)
                        .Max();

                    // The floor is unset only when every value is null, and the category is then
                    // left as it is.
                    if (minPrice != null) {
                        var totalModifsBruttoMin = Math.Abs(minPrice.Value * buyMeasure);
                        // The selection is read after free weight and the cap discount. A category
                        // with no chosen lines counts as 0, so its floor alone decides whether a
                        // filler is added.
                        var catRItems = newChildRItemsIA.Where(kv => kv.Key?.ModifCatId == modifCat.id).ToList();
                        var catRtSelectedBruttoSum = catRItems.IsNOE() ? 0 : Math.Abs(catRItems.Sum(k => k.Value.total_brutto));
                        var discountMinBrutto = catRtSelectedBruttoSum - totalModifsBruttoMin;

                        // Reached only when the selection is below the floor. Example: floor 2.00
                        // with buyMeasure 1 and selected 0.50 adds a filler line with a unit price
                        // of 1.50.
                        if (!(discountMinBrutto >= 0)) {
                            discountMinBrutto = Math.Abs(discountMinBrutto);
                            // The shortfall is split per unit of buyMeasure, because the filler
                            // line is rung at buyMeasure. A zero measure is treated as 1 to avoid
                            // dividing by zero.
                            var oneBruttoMinDivByQty = discountMinBrutto/buyMeasure.Return1When0();

                            // The first add-if-min item in grid order supplies the filler's act.
                            // With none, a synthetic line is built below.
                            var modifItemActByFreeWeight = EntityHelper.GetInitOrEmpty(modifCat.modifitems)
                                .Where(m => m.IsInit() && m.isadd_ifmin)
                                .OrderBy(m => m.posy)
                                .ThenBy(m => m.posx)
                                .FirstOrDefault()?.BaseModifItemAct;


                            RItems newModifCatRt;
                            if (modifItemActByFreeWeight != null) {
                                // Goes through the act constructor, so its quantity is buyMeasure
                                // times the act's quantity and its tax rate comes from the act's
                                // price.
                                newModifCatRt = new RItems(
                                    receipt, ritemPriceLevel, ringupSession,
                                    modifItemActByFreeWeight, isFreeModif, tag: null,
                                    buyTotalMeasure: buyMeasure, buyOneBrutto: oneBruttoMinDivByQty, overrideReceiptName: null);
                            } else {
                                // There is no add-if-min item, so a synthetic "MIN-" modifier is
                                // built. A fresh random modifitemactid keeps IsNormalModifier true
                                // and keeps it apart from free modifiers. It is never printed to
                                // the kitchen or the display.
                                newModifCatRt = new RItems(RItemType.Modifier, ritemExType: null,
                                    receipt, ritemPriceLevel, ringupSession,
                                    article: null, articleName: "MIN-" + modifCat.name, tag: null, isScale: false,
                                    oneBrutto: oneBruttoMinDivByQty, oneTaxrate: 0, buyMeasure: buyMeasure) {
                                    modiftempid = buyModifTemp.id,
                                    modifitemactid = Guid.NewGuid(),
                                    isprint = false,
                                    iskitchenprint = false,
                                    isprintaddcost = true,
                                    isdisplayprint = false
                                };
                            }

                            // Both kinds of filler are marked MinForModifierStep and calculated
                            // before insertion. Example: a 1.00 shortfall over measure 3 gives a
                            // unit price of 0.33, so the synthetic line totals 0.99.
                            newModifCatRt.extypeEnum = RItemExType.MinForModifierStep;

                            newModifCatRt.CalculateTotals();

                            // The filler is inserted after every line of its own category and
                            // before the first line of a later category. A key-less entry ranks as
                            // Int32.MinValue, so it never marks the insert point.
                            var insPos = newChildRItemsIA.FindIndex(kv => (kv.Key?.ModifCatDisplayWeight ?? Int32.MinValue) > modifCat.displayweight);
                            // With no later category the filler goes at the end of the list.
                            if (insPos == -1) {
                                insPos = newChildRItemsIA.Count;
                            }

                            newChildRItemsIA.Insert(insPos, new KeyValuePair<ModifItemActs, RItems>(modifItemActByFreeWeight, newModifCatRt));
                        }
                    }
                }
            }

            if (EntityHelper.IsInit(buyModifTemp) && buyModifTemp.modifcats.IsInitNotEmpty()) {
                // Only categories flagged isaddno_ifunselected get NO lines, in display order.
                foreach (var modifCat in buyModifTemp.modifcats.Where(c => c.IsInit() && c.isaddno_ifunselected).OrderBy(c => c.displayweight)) {

                    // Walks, in grid order, the items whose base act is selected by default.
                    foreach (var modifItemBaseIa in EntityHelper.GetInitOrEmpty(modifCat.modifitems).Where(m => EntityHelper.IsInit(m) && EntityHelper.IsInit(m.BaseModifItemAct) && m.BaseModifItemAct.isselected).OrderBy(m => m.posy).ThenBy(m => m.posx)) {
                        var modifBaseIa = modifItemBaseIa.BaseModifItemAct;

                        if (!newChildRItemsIA.Any(kv => kv.Key?.id == modifBaseIa.id)) {
                            // Only one "NO" line is added for the whole list, not one per
                            // unselected default.
                            if (!newChildRItemsIA.Any(kv => kv.Key?.ModifActionId == ModifActions.NoId)) { //IF NO is already, do not add action NO
                                // The item's own act with the NO action is preferred for the name
                                // and the line.
                                var modifItemNO = modifItemBaseIa.modifitemacts.FirstOrDefault(ia => ia.ModifActionId == ModifActions.NoId);


                                // The "NO" line has zero measure and price. When the item has no
                                // explicit NO action, the base act is reused and its id is
                                // replaced with a new one, so it does not count as that act being
                                // selected.
                                var newModifR = new RItems(receipt, ritemPriceLevel, ringupSession, modifItemNO ?? modifBaseIa, isFreeModif, tag: null, buyTotalMeasure: 0, buyOneBrutto: 0, overrideReceiptName: modifItemNO?.ReceiptName ?? "NO " + modifBaseIa.ReceiptName);
                                if (modifItemNO == null) {
                                    newModifR.modifitemactid = Guid.NewGuid();
                                }
                                // With measure 0 the line becomes qty 0 of 1 and all its totals
                                // are 0.
                                newModifR.CalculateTotals();

                                // Uses >=, so unlike the MIN filler the "NO" line goes before the
                                // first existing line of its own category.
                                var insPos = newChildRItemsIA.FindIndex(kv => (kv.Key?.ModifCatDisplayWeight ?? Int32.MinValue) >= modifCat.displayweight);
                                if (insPos == -1) {
                                    insPos = newChildRItemsIA.Count;
                                }

                                // The NO line is stored with a null key.
                                newChildRItemsIA.Insert(insPos, new KeyValuePair<ModifItemActs, RItems>(null, newModifR));
                            }
                        }
                    }
                }
            }

            // Only the lines are returned, in their final list order.
            return newChildRItemsIA.Select(kv => kv.Value).ToList();
        }



        public static IList<RItems> PrepareChildRItemsFromMI(Receipts receipt, PriceLevels ritemPriceLevel, Sessions ringupSession,
        IList<MenuItems> buymenuItems,
        decimal buyMeasure, decimal? buyOneBrutto = null, string overrideReceiptName = null) {

            // Returns null, not an empty list, when there are no menu items.
            if (buymenuItems.IsNOE()) {
                return null;
            }

            var newMI = new List<RItems>();
            // Each menu item becomes one calculated modifier line. No free weight, caps, fillers
            // or NO lines are applied here.
            foreach (var mi in buymenuItems) {
                var rt = new RItems(receipt, ritemPriceLevel, ringupSession,
                    mi, tag: null,
                    buyTotalMeasure: buyMeasure, buyOneBrutto: buyOneBrutto, overrideReceiptName: overrideReceiptName);
                rt.CalculateTotals();
                newMI.Add(rt);
            }

            return newMI;
        }




        //-------------------------------------------------------------------------

        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx) {
            // Clips string columns before the values reach the row. Only the value in fields[idx]
            // changes, and the entity keeps its full text. Example: articlename goes through
            // Truncate(128).
            switch (propertyName) {
                case nameof(articlename):
                    fields[idx] = articlename?.Truncate(128);
                    break;
                case nameof(descr):
                    fields[idx] = descr?.Truncate(256);
                    break;
                case nameof(groupbyname):
                    fields[idx] = groupbyname?.Truncate(64);
                    break;
                case nameof(ringup_data):
                    fields[idx] = ringup_data?.Truncate(64);
                    break;

                case nameof(kitchenname):
                    fields[idx] = kitchenname?.Truncate(128);
                    break;
                case nameof(discountcomment):
                    fields[idx] = discountcomment?.Truncate(128);
                    break;
                case nameof(voidedcomment):
                    fields[idx] = voidedcomment?.Truncate(128);
                    break;
            }

            // Properties not listed go straight to the base handling.
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public override bool EagerLoad(IQueryOver<RItems, RItems> cri, bool isTransformToRoot, params string[] eagerProperties) {
            // Loading the receipt also joins its commission user and its clock-in with that
            // clock-in's user.
            if (Egr.IsEagerProperty(eagerProperties, "@", nameof(receipt))) {
                cri.Fetch(SelectMode.Fetch, r => r.receipt)
                    .Fetch(SelectMode.Fetch, r => r.receipt.commuser)
                    .Fetch(SelectMode.Fetch, r => r.receipt.clockin)
                    .Fetch(SelectMode.Fetch, r => r.receipt.clockin.user);
            }

            if (Egr.IsEagerProperty(eagerProperties, "@", nameof(article))) {
                cri.Fetch(SelectMode.Fetch, i => i.article);
            }

            // Fetching collections duplicates root rows, so results are transformed back to
            // distinct roots.
            if (Egr.IsEagerProperty(eagerProperties, "*", nameof(article) + "2" + "devgroups")) {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, i => i.article)
                    .Fetch(SelectMode.Fetch, i => i.article.article2devgroups);
            }

            // Asking for either void user fetches both, and asking for any of the three discount
            // references below fetches all three.
            if (Egr.IsEagerProperty(eagerProperties, "@", nameof(voideduser)) || Egr.IsEagerProperty(eagerProperties, "@", nameof(voidedexeuser))) {
                cri.Fetch(SelectMode.Fetch, i => i.voideduser)
                   .Fetch(SelectMode.Fetch, i => i.voidedexeuser);
            }

            if (Egr.IsEagerProperty(eagerProperties, "@", nameof(discount)) || Egr.IsEagerProperty(eagerProperties, "@", nameof(discountuser)) || Egr.IsEagerProperty(eagerProperties, "@", nameof(discountexeuser))) {
                cri.Fetch(SelectMode.Fetch, i => i.discount)
                   .Fetch(SelectMode.Fetch, i => i.discountuser)
                   .Fetch(SelectMode.Fetch, i => i.discountexeuser);
            }

            if (Egr.IsEagerProperty(eagerProperties, "@", nameof(commuser))) {
                cri.Fetch(SelectMode.Fetch, i => i.commuser);
            }

            if (Egr.IsEagerProperty(eagerProperties, "@", nameof(ringup_session))) {
                // Fetching the ring-up session also joins its user and its cash register.
                cri.Fetch(SelectMode.Fetch, i => i.ringup_session)
                    .Fetch(SelectMode.Fetch, i => i.ringup_session.user)
                    .Fetch(SelectMode.Fetch, i => i.ringup_session.cashregister);
            }

            if (Egr.IsEagerProperty(eagerProperties, "@", nameof(parentritem))) {
                cri.Fetch(SelectMode.Fetch, i => i.parentritem);
            }

            if (Egr.IsEagerProperty(eagerProperties, "*", nameof(childritems))) {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, i => i.childritems);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }



        //----

        public virtual RItems GetUpperKitchenNoteRItem(IList<RItems> kitchenRItems) {
            // Returns the nearest active kitchen note above this line by display weight, or this
            // line itself if it is a note.
            if (IsKitchenNoteType) {
                return this;
            }

            // Searches only the list passed in and returns null when no active note has a strictly
            // lower display weight.
            return kitchenRItems
                .Where(i => i.IsKitchenNoteType && i.IsActiveStatus)
                .OrderByDescending(i => i.displayweight)
                .FirstOrDefault(i => i.displayweight < displayweight);
        }
       
        public static IList<RItems> List(DbScope dbScope, SearchOptions opt, int? timeoutSeconds = null) {
            // The inner scope is opened without the second flag and wraps the query body.
            dbScope = new DbScope(dbScope, false);
            return dbScope.RunBody(dbs => {
                var cri = dbs.QueryOver<RItems>(timeoutSeconds);

                // The filter compares entity references, so it matches lines of that receipt.
                if (opt.receipt != null) {
                    cri.Where(i => i.receipt == opt.receipt);
                }

                if (opt.maxResults != null) {
                    cri.Take(opt.maxResults.Value);
                }

                // Eager loading is requested with "*", then lines come back sorted by display
                // weight, ascending.
                cri.EagerLoad("*");
                return cri
                    .OrderBy(i => i.displayweight)
                    .Asc
                    .List();
            }, typeof(RItems));
        }









        /// <summary>
        /// Newtonsoft.Json calls ShouldSerialize methods named after each property to decide
        /// whether to write it. Here only initialised references and sets are written.
        /// </summary>
        public virtual bool ShouldSerializereceipt() { return receipt.IsInit(); }
        public virtual bool ShouldSerializearticle() { return article.IsInit(); }
        public virtual bool ShouldSerializeparentritem() { return parentritem.IsInit(); }
        public virtual bool ShouldSerializepricelvl() { return pricelvl.IsInit(); }
        public virtual bool ShouldSerializeringup_session() { return ringup_session.IsInit(); }
        public virtual bool ShouldSerializevoideduser() { return voideduser.IsInit(); }
        public virtual bool ShouldSerializevoidedexeuser() { return voidedexeuser.IsInit(); }
        public virtual bool ShouldSerializedeletecode() { return deletecode.IsInit(); }
        public virtual bool ShouldSerializediscount() { return discount.IsInit(); }
        public virtual bool ShouldSerializediscountuser() { return discountuser.IsInit(); }
        public virtual bool ShouldSerializediscountexeuser() { return discountexeuser.IsInit(); }
        public virtual bool ShouldSerializesurcharge_rpayment() { return surcharge_rpayment.IsInit(); }
        public virtual bool ShouldSerializecharge_pricelvl() { return charge_pricelvl.IsInit(); }
        public virtual bool ShouldSerializecharge_customer() { return charge_customer.IsInit(); }
        public virtual bool ShouldSerializecommuser() { return commuser.IsInit(); }
        public virtual bool ShouldSerializechildritems() { return childritems.IsInit(); }
        public virtual bool ShouldSerializeseclogs() { return seclogs.IsInit(); }




        /// <summary>
        /// Uninitialised lazy references are cleared before serialising, so serialisers do not
        /// touch unloaded proxies.
        /// </summary>
        public override void OnSerializing() {
            // Each unloaded reference is set to null on the entity itself, not on a copy, so it
            // stays null after serialisation ends.
            if (!ShouldSerializereceipt()) { receipt = null; }
            if (!ShouldSerializearticle()) { article = null; }
            if (!ShouldSerializeparentritem()) { parentritem = null; }
            if (!ShouldSerializepricelvl()) { pricelvl = null; }
            if (!ShouldSerializeringup_session()) { ringup_session = null; }
            if (!ShouldSerializevoideduser()) { voideduser = null; }
            if (!ShouldSerializevoidedexeuser()) { voidedexeuser = null; }
            if (!ShouldSerializedeletecode()) { deletecode = null; }
            if (!ShouldSerializediscount()) { discount = null; }
            if (!ShouldSerializediscountuser()) { discountuser = null; }
            if (!ShouldSerializediscountexeuser()) { discountexeuser = null; }
            if (!ShouldSerializesurcharge_rpayment()) { surcharge_rpayment = null; }
            if (!ShouldSerializecharge_pricelvl()) { charge_pricelvl = null; }
            if (!ShouldSerializecharge_customer()) { charge_customer = null; }
            if (!ShouldSerializecommuser()) { commuser = null; }
            if (!ShouldSerializechildritems()) { childritems = null; }
            if (!ShouldSerializeseclogs()) { seclogs = null; }

            // The base hook runs after the references are cleared.
            base.OnSerializing();
        }

        //-------------------------------------------------------------------------

        public enum RItemStatus {
            /// <summary>
            /// These values are stored as integers in status, and the other enums in type, extype,
            /// ringup_by and commtype, so existing numbers must keep their meaning.
            /// </summary>
            Active = 0,
            Voided = 16,
            Deleted = 17
        }

        public enum RItemType {
            Item = 0,
            Modifier = 1,
            KitchenNote = 8,
            Label = 16
        }

        public enum RItemExType {
            Surcharge = 10,
            PriceLevelFee = 20,
            CustomerFee = 30,

            /// <summary>
            /// Set on filler lines built by PrepareChildRItemsFromIA to reach a category minimum.
            /// </summary>
            MinForModifierStep = 80
        }

        /// <summary>
        /// Stored in ringup_by. ringup_byEnum and RingupByDisplay read it back.
        /// </summary>
        public enum RItemRingupBy {
            Button = 0,
            Lookup = 1,
            PLU = 10,
            Barcode = 11,
            BarcodePrice = 30, //price get from barcode
            BarcodeWeight = 31, //weight get from barcode
            TillDirect = 100,
            Como = 101,
            GloriaFood = 102,
            UberEats = 103,
            Web = 120
        }

        /// <summary>
        /// NotSet is the default. The receipt constructor sets CopyFromOrder or RangUpUser when it
        /// assigns a commission user.
        /// </summary>
        public enum RItemCommissionType {
            NotSet = 0,
            CopyFromOrder = 10,
            RangUpUser = 11
        }

        //-------------------------------------------------------------

        public class Properties {
            /// <summary>
            /// Name constants for queries and mappings. Each nameof here refers to the constant
            /// itself, so renaming an entity property does not change these strings.
            /// </summary>
            public const string id = nameof(id);
            /// <summary>
            /// receiptid and articleid, like surcharge_rpaymentid and created, name no property
            /// declared in this file.
            /// </summary>
            public const string receiptid = nameof(receiptid);
            public const string articleid = nameof(articleid);
            /// <summary>
            /// Written as a literal, and it also names no property of this class.
            /// </summary>
            public const string parentid = "parentid";

            public const string articlename = nameof(articlename);
            public const string kitchenname = nameof(kitchenname);

            public const string status = nameof(status);
            public const string type = nameof(type);
            public const string extype = nameof(extype);

            public const string isprint = nameof(isprint);
            public const string iskitchenprint = nameof(iskitchenprint);
            public const string isdisplayprint = nameof(isdisplayprint);

            public const string kitchenprinted = nameof(kitchenprinted);

            public const string voidkitchenprinted = nameof(voidkitchenprinted);

            public const string changekitchenprinted = nameof(changekitchenprinted);
            public const string changeaddkitchenprinted = nameof(changeaddkitchenprinted);
            public const string changevoidkitchenprinted = nameof(changevoidkitchenprinted);

            public const string printed = nameof(printed);
            public const string printed_first = nameof(printed_first);


            public const string voided = nameof(voided);
            public const string voidprinted = nameof(voidprinted);

            public const string changed = nameof(changed);
            public const string changedvid = nameof(changedvid);

            public const string changeprinted = nameof(changeprinted);
            public const string changeprintedvid = nameof(changeprintedvid);


            public const string reorderritemid = nameof(reorderritemid);
            public const string surcharge_rpaymentid = nameof(surcharge_rpaymentid);

            public const string one_netto = nameof(one_netto);
            public const string one_brutto = nameof(one_brutto);
            public const string one_taxrate = nameof(one_taxrate);
            public const string one_taxamount = nameof(one_taxamount);

            public const string child_total_netto = nameof(child_total_netto);
            public const string child_total_brutto = nameof(child_total_brutto);
            public const string child_total_taxamount = nameof(child_total_taxamount);
            public const string child_total_qty = nameof(child_total_qty);

            public const string total_brutto_no_discount = nameof(total_brutto_no_discount);

            public const string total_netto = nameof(total_netto);
            public const string total_brutto = nameof(total_brutto);
            public const string total_taxamount = nameof(total_taxamount);
            public const string total_qty = nameof(total_qty);

            public const string calculated = nameof(calculated);

            public const string discount_brutto = nameof(discount_brutto);
            public const string discount_rate = nameof(discount_rate);

            public const string discountcomment = nameof(discountcomment);
            public const string voidedcomment = nameof(voidedcomment);

            public const string created = nameof(created);

            public const string total_measure = nameof(total_measure);
            public const string measure_type = nameof(measure_type);
            public const string isprintaddcost = nameof(isprintaddcost);
            public const string one_measure = nameof(one_measure);
            public const string isscale = nameof(isscale);
            public const string blockdiscount = nameof(blockdiscount);
            public const string splitnr = nameof(splitnr);
            public const string modiftempid = nameof(modiftempid);
            public const string modifitemactid = nameof(modifitemactid);
            public const string isstock = nameof(isstock);
            public const string isfoc = nameof(isfoc);
            public const string descr = nameof(descr);
            public const string seatnr = nameof(seatnr);
            public const string one_comm_rate = nameof(one_comm_rate);
            public const string one_comm_brutto = nameof(one_comm_brutto);
            public const string total_comm_brutto = nameof(total_comm_brutto);
            public const string commtype = nameof(commtype);
            public const string one_cost_netto = nameof(one_cost_netto);
            public const string one_cost_brutto = nameof(one_cost_brutto);
            public const string total_cost_netto = nameof(total_cost_netto);
            public const string total_cost_brutto = nameof(total_cost_brutto);

            public const string groupbyid = nameof(groupbyid);
            public const string groupbyname = nameof(groupbyname);
            public const string groupbydw = nameof(groupbydw);

            public const string iskitchenhold = nameof(iskitchenhold);

            public const string isconsolidate = nameof(isconsolidate);

            public const string ringup_barcodeprice = nameof(ringup_barcodeprice);
            public const string ringup_by = nameof(ringup_by);
            public const string ringup_data = nameof(ringup_data);
            public const string displayweight = nameof(displayweight);
            public const string receipt = nameof(receipt);
            public const string article = nameof(article);
            public const string parentritem = nameof(parentritem);
            public const string pricelvl = nameof(pricelvl);
            public const string ringup_session = nameof(ringup_session);
            public const string voideduser = nameof(voideduser);
            public const string voidedexeuser = nameof(voidedexeuser);
            public const string deletecode = nameof(deletecode);
            public const string discountuser = nameof(discountuser);
            public const string discountexeuser = nameof(discountexeuser);
            public const string discount = nameof(discount);
            public const string commuser = nameof(commuser);
            public const string surcharge_rpayment = nameof(surcharge_rpayment);
            public const string charge_pricelvl = nameof(charge_pricelvl);

            public const string childritems = nameof(childritems);
        }

        //-------------------------------------------------------------

        public class SearchOptions : BaseSearchOptions {
            /// <summary>
            /// Restricts List to one receipt when set. When it is null, List returns lines of every
            /// receipt.
            /// </summary>
            public Receipts receipt = null;


        }
    }
}
