/*
 * Defines the persistent sales-article entity, built on NHibernate over the generic
 * BaseEntity<Articles>. Static setup hands table names and flags to the base class, and
 * RefreshLastRemoteVid keeps two shared version caches, one for stock tables and one for the rest.
 * Instance members hold the mapped columns and derive display, print and tax settings, falling
 * back to the linked group where the article leaves a value unset. The prices and
 * article2devgroups collections are edited through price-level and slot lookups. Query helpers
 * load articles with split eager fetches. The save, update, validation and sync overrides adjust
 * related rows, stock quantities and uniqueness conflicts around the base persistence calls.
 */
#pragma warning disable RECS0026
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using StandardPure;
using StandardUtilities;
using StandardDataDb.Provider;
using IsolationLevel = System.Data.IsolationLevel;
using Newtonsoft.Json;
using NHibernate.SqlCommand;
using System.Runtime.Serialization;
using TextJsonIgnore = System.Text.Json.Serialization.JsonIgnoreAttribute;

namespace StandardDataDb.Entities {
    #region class Articles
    /// <summary>
    /// The KnownType attribute lets a data-contract serializer accept the article2devgroups set
    /// when it arrives as a HashSet&lt;Article2DevGroups&gt; behind the ISet-typed property.
    /// </summary>
    [KnownType(typeof(HashSet<Article2DevGroups>))]
    public class Articles : BaseEntity<Articles> {
        #region Statics
        public static Guid SurchargeId = new Guid("2CA5CCF0-1501-44F0-8BC6-BF87851E162E");
        public static Guid DeliveryFeeId = new Guid("D84563F1-3555-42ED-ABC8-538D671A6846");
        /// <summary>
        /// Used by the parameterless constructor as the starting comm_prio of every new article.
        /// </summary>
        public const int DefaultCommPriority = 10;
        #region BaseEntity statics
        public static string TableName = "articles";
        /// <summary>
        /// These are the tables whose version counters together make up the article version, so a
        /// change in any related table counts as an article change. There are thirteen entries:
        /// this table plus twelve related ones.
        /// </summary>
        public static string[] VidTableNames = {
                                                   TableName,
                                                   StockQty.TableName,
                                                   RItems.TableName,
                                                   Groups.TableName,
                                                   Departments.TableName,
                                                   ModifTemplates.TableName,
                                                   Recipes.TableName,
                                                   Prices.TableName,
                                                   PriceLevels.TableName,
                                                   PriceLevel2DisplayGroups.TableName,
                                                   Article2DevGroups.TableName,
                                                   DevGroups.TableName,
                                                   Images.TableName
                                               };
        public static string ClassName = "Articles";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Articles;
        public static bool SoftDelete = true;
        public static bool DataSync = true;

        /// <summary>
        /// Static field initializers run before this body, so every value copied here is already
        /// set, including the table-name arrays built from other entity classes. The statics of
        /// BaseEntity&lt;Articles&gt; belong to that closed generic type only, so these assignments
        /// do not touch other entities. Ent gives the generic base a prototype instance to work
        /// with.
        /// </summary>
        static Articles() {
            BaseEntity<Articles>.Ent = new Articles();
            BaseEntity<Articles>.TableName = TableName;
            BaseEntity<Articles>.VidTableNames = VidTableNames;
            BaseEntity<Articles>.ClassName = ClassName;
            BaseEntity<Articles>.EntityType = EntityType;
            BaseEntity<Articles>.SoftDelete = SoftDelete;
            BaseEntity<Articles>.DataSync = DataSync;
        }
        #endregion

        public static string[] VidTableNamesStockQtyOnly = { StockQty.TableName, RItems.TableName };
        /// <summary>
        /// Enumerable.Except keeps the order of VidTableNames and drops the two stock-related
        /// names, so 13 − 2 = 11 table names remain. Except also removes duplicates, though the
        /// source array has none.
        /// </summary>
        public static string[] VidTableNamesNoStockQty = VidTableNames.Except(VidTableNamesStockQtyOnly).ToArray();

        /// <summary>
        /// Both caches are process-wide statics. They keep their initial values until
        /// RefreshLastRemoteVid updates them, and every caller reads the same instances.
        /// </summary>
        public static CacheVid LastRemoteVidNoStockQty = new CacheVid(-255, Guid.Empty);

        public static CacheVid LastRemoteVidStockQtyOnly = new CacheVid(-255, Guid.Empty);

        /// <summary>
        /// Both version futures are created before either Value is read, and only then is each
        /// split cache updated with the current config id. A missing version counts as 0 ticks. The
        /// two caches are then merged into LastRemoteVid through UpdateMax, and that merged value
        /// is returned. If the body throws, the exception handler returns the existing
        /// LastRemoteVid unchanged, so callers still get a value. Keeping two caches lets a caller
        /// see which of the two table sets moved.
        /// </summary>
        public static CacheVid RefreshLastRemoteVid(DbScope dbScope) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(
                (dbs) => {
                    var cfgId = DbVars.CurrentCfgId;
                    var fut1 = DbFactory.GetTableVidFuture(dbs, VidTableNamesNoStockQty);
                    var fut2 = DbFactory.GetTableVidFuture(dbs, VidTableNamesStockQtyOnly);
                    LastRemoteVidNoStockQty.Update(fut1.Value?.Ticks ?? 0, cfgId);
                    LastRemoteVidStockQtyOnly.Update(fut2.Value?.Ticks ?? 0, cfgId);
                    return LastRemoteVid.UpdateMax(LastRemoteVidNoStockQty, LastRemoteVidStockQtyOnly); // return
                },
                typeof(Articles),
                exceptionBody: (ex) => { return LastRemoteVid; }
                );
        }
        #endregion

        #region Init
        /// <summary>
        /// The defaults for a new article are an item of POS origin, active, not deleted, printing
        /// its description in the kitchen, and with empty price and device-group sets. The sets are
        /// created here so that setters such as EatInPriceBrutto can add to them immediately.
        /// </summary>
        public Articles() : base() {
            this.typeEnum = ArticleType.Item;
            this.orgintypeEnum = Receipts.ReceiptOrginType.POS;
            this.isopenname = false;
            this.iscomm = true;
            this.isscale = false;
            this.isstock = false;
            this.isdescrprint = false;
            this.isdescrkitchenprint = true;
            this.comm_prio = DefaultCommPriority;
            this.isactive = true;
            this.isdeleted = false;
            prices = new HashSet<Prices>();
            article2devgroups = new HashSet<Article2DevGroups>();
        }

        /// <summary>
        /// The next PLU is one above the highest stored PLU, but only when GetMaxPlu returns a
        /// value above -1; otherwise plu stays null. For example, a stored maximum of 41 gives this
        /// article plu 42. Two unsaved articles built this way get the same PLU, and validation
        /// then rejects the second save.
        /// </summary>
        public Articles(DbScope dbScope, bool setMaxPlu) : this() {
            if (setMaxPlu) {
                int maxPlu = GetMaxPlu(dbScope);
                if (maxPlu > -1)
                    this.plu = maxPlu + 1;
            }
        }

        /// <summary>
        /// The constructor chain runs first, so the defaults and any PLU are set before the type is
        /// overwritten. Unlike the PLU, displayweight is always set to the stored maximum plus one,
        /// with no check on the returned value.
        /// </summary>
        public Articles(DbScope dbScope, ArticleType articleType, bool setMaxPlu, bool setMaxDisplayWeight) : this(dbScope, setMaxPlu) {
            typeEnum = articleType;
            if (setMaxDisplayWeight)
                displayweight = GetMaxDisplayweight(dbScope) + 1;
        }

        /// <summary>
        /// The price rows and device-group links are copied one by one and re-pointed at the copy.
        /// This way the copy owns new child rows instead of sharing the original's set. Every field
        /// that must be unique or that identifies the article externally is cleared afterwards, so
        /// the copy passes ValidateSaveOrUpdate's uniqueness checks without edits.
        /// </summary>
        public virtual Articles ShallowCopyNoId(bool copyStockQty = true) {
            var res = base.ShallowCopyNoId();
            res.prices = new HashSet<Prices>();
            if (prices.IsInit())
                foreach (var oldP in prices) {
                    var newP = oldP.ShallowCopyNoId();
                    newP.article = res;
                    res.prices.Add(newP);
                }

            res.article2devgroups = new HashSet<Article2DevGroups>();
            if (article2devgroups.IsInit())
                foreach (var oldG in article2devgroups) {
                    var newG = oldG.ShallowCopyNoId();
                    newG.article = res;
                    res.article2devgroups.Add(newG);
                }

            // The copy starts with the original's net stock as its in-stock figure and no pending
            // amount. For example, QtyInStock 10 and QtyPending 3 give the copy QtyInStock 7 and
            // QtyPending null, so its QtySum is also 7 when isstock is true.
            if (copyStockQty) {
                res.QtyInStock = QtySum;
                res.QtyPending = null;
            }
            res.plu = null;
            res.barcode = null;
            res.receiptname = null;
            res.kitchenname = null;
            res.displaydescr = null;
            res.orgincode = null;
            res.loyaltycode = null;
            return res;
        }
        #endregion

        #region Properties
        #region Explicit

        public virtual string displayname { get; set; }
        public virtual string receiptname { get; set; }
        public virtual string kitchenname { get; set; }
        public virtual long? barcode { get; set; }
        public virtual string orgincode { get; set; }
        public virtual int orgintype { get; set; }
        public virtual string loyaltycode { get; set; }
        public virtual DateTime? expirydate { get; set; }
        public virtual bool ismaster { get; set; }
        public virtual int? plu { get; set; }
        public virtual int type { get; set; }
        public virtual bool isopenname { get; set; }
        public virtual bool isscale { get; set; }
        public virtual bool iscomm { get; set; }
        public virtual decimal? comm_rate { get; set; }
        public virtual decimal? comm_brutto { get; set; }
        public virtual int comm_prio { get; set; }
        public virtual bool? blockdiscount { get; set; }
        public virtual decimal? recommended_brutto { get; set; }
        public virtual bool isstock { get; set; }
        public virtual bool? isfoc { get; set; }
        public virtual string descr { get; set; }
        public virtual bool isdescrprint { get; set; }
        public virtual bool isdescrkitchenprint { get; set; }
        public virtual string displaydescr { get; set; }
        public virtual bool? isconsolidate { get; set; }
        public virtual bool? isprint { get; set; }
        public virtual bool? iskitchenprint { get; set; }
        public virtual bool? isdisplayprint { get; set; }
        public virtual int? freemodif_maxqty { get; set; }
        public virtual int? onlyreceipttype { get; set; }
        public virtual bool? isalcohol { get; set; }
        public virtual bool isactive { get; set; }
        public virtual Groups group { get; set; }
        public virtual Departments department { get; set; }
        public virtual Recipes recipe { get; set; }
        public virtual ModifTemplates modiftemplate { get; set; }
        public virtual Images image { get; set; }
        public virtual ISet<Prices> prices { get; set; }
        public virtual ISet<Article2DevGroups> article2devgroups { get; set; }

        #endregion

        #region Convenience

        /// <summary>
        /// Every convenience property below is marked with both JsonIgnore attributes, so
        /// Newtonsoft.Json and System.Text.Json leave it out. Only the mapped columns above travel
        /// in JSON. QtyInStock and QtyPending are plain values filled by the stock queries further
        /// down.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? QtyInStock { get; set; }
        
        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? QtyPending { get; set; }
        
        /// <summary>
        /// The getter is null for non-stock articles; otherwise it is in-stock minus pending, with
        /// missing values read as 0. The setter stores value + pending, so reading back returns the
        /// value set. For example, with pending 2, setting 10 stores QtyInStock 12 and QtySum reads
        /// 10. The setter ignores isstock.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? QtySum {
            get { return isstock ? (decimal?)(QtyInStock ?? 0) - (QtyPending ?? 0) : null; }
            set { QtyInStock = value == null ? (decimal?)null : value.Value + (QtyPending ?? 0); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual ArticleType typeEnum {
            get { return (ArticleType)type; }
            set { type = (int)value; }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsItemType { get { return typeEnum == ArticleType.Item; } }
        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsKitchenNoteType { get { return typeEnum == ArticleType.KitchenNote; } }
        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsLabelType { get { return typeEnum == ArticleType.Label; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string TypeName { get { return StrHelper.SpaceULcase(typeEnum.ToString()); } }
        
        /// <summary>
        /// An empty or null display name falls back to the base name. KitchenName further below
        /// chains through ReceiptName, so kitchenname, then receiptname, then name are tried in
        /// that order.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual string DisplayName { get { return !string.IsNullOrEmpty(displayname) ? displayname : name; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string ReceiptName { get { return !string.IsNullOrEmpty(receiptname) ? receiptname : name; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string KitchenName { get { return !string.IsNullOrEmpty(kitchenname) ? kitchenname : ReceiptName; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual Receipts.ReceiptOrginType orgintypeEnum {
            get { return (Receipts.ReceiptOrginType)orgintype; }
            set { orgintype = (int)value; }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual string OrginTypeDisplay { get { return StrHelper.SpaceULcase(orgintypeEnum.ToString()); } }

        /// <summary>
        /// GroupId and GroupName go through the null-aware helpers on the group reference. The
        /// other group-derived values check IsInit, so an unset or unloaded group yields null, 0 or
        /// false rather than touching the proxy.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual Guid GroupId { get { return group.GetId(); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string GroupName { get { return group.GetNameInit(); } set {} }

        [TextJsonIgnore, JsonIgnore]
        public virtual string GroupLoyaltyCode { get { return !group.IsInit() ? null : group.loyaltycode; } set { } }

        [TextJsonIgnore, JsonIgnore]
        public virtual int? GroupNr { get { return !group.IsInit() ? null : (int?)group.nr; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual int GroupDisplayWeight { get { return !group.IsInit() ? 0 : group.displayweight; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool GroupIsLabelReport { get { return !group.IsInit() ? false : group.islabelreport; } }
        
        
        
        /// <summary>
        /// Each pair of properties from here to GroupIsConsolidate resolves a setting in two steps.
        /// The article's own nullable flag is used when set, otherwise the group's flag is used.
        /// Without an initialised group, the blocking and printing flags default to true, while the
        /// alcohol flag defaults to false.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual bool BlockDiscount { get { return blockdiscount ?? GroupBlockDiscount; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool GroupBlockDiscount { get { return !group.IsInit() || group.blockdiscount; } }


        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsAlcohol { get { return isalcohol ?? IsGroupAlcohol; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsGroupAlcohol { get { return group.IsInit() && group.isalcohol; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsPrint { get { return isprint ?? GroupIsPrint; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool GroupIsPrint { get { return !group.IsInit() || group.isprint; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsKitchenPrint { get { return iskitchenprint ?? GroupIsKitchenPrint; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool GroupIsKitchenPrint { get { return !group.IsInit() || group.iskitchenprint; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsDisplayPrint { get { return isdisplayprint ?? GroupIsDisplayPrint; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool GroupIsDisplayPrint { get { return !group.IsInit() || group.isdisplayprint; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsConsolidate { get { return isconsolidate ?? GroupIsConsolidate; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool GroupIsConsolidate { get { return !group.IsInit() || group.isconsolidate; } }


        /// <summary>
        /// The int column is exposed as a nullable enum, and null in either direction means no
        /// restriction.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual Receipts.ReceiptType? onlyreceipttypeEnum {
            get { return onlyreceipttype == null ? (Receipts.ReceiptType?)null : (Receipts.ReceiptType)onlyreceipttype; }
            set { onlyreceipttype = value == null ? (int?)null : (int)value; }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual string OnlyReceiptTypeDisplay { get { return StrHelper.SpaceULcase(onlyreceipttypeEnum.ToString()); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual Receipts.ReceiptType? GroupOnlyReceiptTypeEnum { get { return !group.IsInit() ? (Receipts.ReceiptType?)null : group.onlyreceipttypeEnum; } }

        /// <summary>
        /// The article's restriction takes precedence, and the group's restriction applies only
        /// when the article has none.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual Receipts.ReceiptType? OnlyReceiptTypeEnumExe { get { return onlyreceipttypeEnum ?? GroupOnlyReceiptTypeEnum; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string OnlyReceiptTypeExeDisplay { get { return StrHelper.SpaceULcase(OnlyReceiptTypeEnumExe.ToString()); } }


        [TextJsonIgnore, JsonIgnore]
        public virtual Guid? ModifTempId { get { return modiftemplate.GetIdNullable(); } }
        [TextJsonIgnore, JsonIgnore]
        public virtual int? ModifTempIdx { get { return !modiftemplate.IsInit() ? (int?)null : modiftemplate.idx; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string ModifTempName { get { return modiftemplate.GetNameInit(); } set { } }



        /// <summary>
        /// Only stock-tracked articles with a known net quantity of zero or less count as out of
        /// stock. Non-stock articles, and articles whose QtySum is null, never do.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsOutOfStock {
            get { return isstock && QtySum != null && QtySum.Value <= 0; }
        }


        #region Convenience prices handling

        #region EatIn
        /// <summary>
        /// The per-level properties below use exact price-level id matches through GetPrice_RAW.
        /// Unlike GetPrice, they never fall back to a parent level or borrow a parent's tax.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices EatInPrice { get { return GetPrice_RAW(PriceLevels.EatInId); } }


        /// <summary>
        /// The setter changes nothing when the article has no eat-in price row. It never creates
        /// one.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual bool EatInPriceIsOpenPrice {
            get { return EatInPrice?.isopenprice ?? false; }
            set { if (EatInPrice != null) EatInPrice.isopenprice = value; }
        }

        /// <summary>
        /// The brutto and netto setters delegate to the calculation methods near the end of the
        /// class. These add a row for the level when a value is set on a missing price, remove the
        /// row when brutto is set to null, and recompute the dependent amounts from the row's tax
        /// rate.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? EatInPriceBrutto {
            get { return EatInPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.EatInId, null, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? EatInPriceNetto {
            get { return EatInPrice?.netto; }
            set { SetPriceNettoAndCalcBruttoTaxAmount(PriceLevels.EatInId, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? EatInPriceTaxAmount { get { return EatInPrice?.taxamount; } }


        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? EatInPriceTaxRate { get { return EatInPrice?.TaxRate; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual Taxes EatInPriceTax { get { return EatInPrice?.tax; } }
        #endregion

        #region Takeaway
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices TakeawayPrice { get { return GetPrice_RAW(PriceLevels.TakeawayId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? TakeawayPriceBrutto {
            get { return TakeawayPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.TakeawayId, null, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? TakeawayPriceNetto {
            get { return TakeawayPrice?.netto; }
            set { SetPriceNettoAndCalcBruttoTaxAmount(PriceLevels.TakeawayId, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? TakeawayPriceTaxAmount { get { return TakeawayPrice?.taxamount; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? TakeawayPriceTaxRate { get { return TakeawayPrice?.TaxRate; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual Taxes TakeawayPriceTax { get { return TakeawayPrice?.tax; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual bool HasTakeawayPrice { get { return TakeawayPrice != null; } }
        #endregion

        #region Delivery
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices DeliveryPrice { get { return GetPrice_RAW(PriceLevels.DeliveryId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? DeliveryPriceBrutto {
            get { return DeliveryPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.DeliveryId, null, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? DeliveryPriceNetto {
            get { return DeliveryPrice?.netto; }
            set { SetPriceNettoAndCalcBruttoTaxAmount(PriceLevels.DeliveryId, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? DeliveryPriceTaxAmount { get { return DeliveryPrice?.taxamount; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? DeliveryPriceTaxRate { get { return DeliveryPrice?.TaxRate; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual Taxes DeliveryPriceTax { get { return DeliveryPrice?.tax; } }
        #endregion

        #region DriveUp
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices DriveUpPrice { get { return GetPrice_RAW(PriceLevels.DriveUpId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? DriveUpPriceBrutto {
            get { return DriveUpPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.DriveUpId, null, value); }
        }
        #endregion

        #region UberEats
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices UberEatsPrice { get { return GetPrice_RAW(PriceLevels.UberEatsId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? UberEatsPriceBrutto {
            get { return UberEatsPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.UberEatsId, null, value); }
        }
        #endregion

        #region OrderIn
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices OrderInPrice { get { return GetPrice_RAW(PriceLevels.OrderInId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? OrderInPriceBrutto {
            get { return OrderInPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.OrderInId, null, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual Prices MrDeliveryPrice { get { return GetPrice_RAW(PriceLevels.MrDeliveryId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? MrDeliveryPriceBrutto {
            get { return MrDeliveryPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.MrDeliveryId, null, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual Prices BoltPrice { get { return GetPrice_RAW(PriceLevels.BoltId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? BoltPriceBrutto {
            get { return BoltPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.BoltId, null, value); }
        }
        #endregion

        #region OnlineEatIn
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices OnlineEatInPrice { get { return GetPrice_RAW(PriceLevels.OnlineEatInId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? OnlineEatInPriceBrutto {
            get { return OnlineEatInPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.OnlineEatInId, null, value); }
        }
        #endregion

        #region OnlineTakeaway
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices OnlineTakeawayPrice { get { return GetPrice_RAW(PriceLevels.OnlineTakeawayId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? OnlineTakeawayPriceBrutto {
            get { return OnlineTakeawayPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.OnlineTakeawayId, null, value); }
        }
        #endregion

        #region OnlineDelivery
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices OnlineDeliveryPrice { get { return GetPrice_RAW(PriceLevels.OnlineDeliveryId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? OnlineDeliveryPriceBrutto {
            get { return OnlineDeliveryPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.OnlineDeliveryId, null, value); }
        }
        #endregion
        
        #region Modifier
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices ModifierPrice { get { return GetPrice_RAW(PriceLevels.ModifierId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? ModifierPriceBrutto {
            get { return ModifierPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.ModifierId, null, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? ModifierPriceNetto {
            get { return ModifierPrice?.netto; }
            set { SetPriceNettoAndCalcBruttoTaxAmount(PriceLevels.ModifierId, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? ModifierPriceTaxAmount { get { return ModifierPrice?.taxamount; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? ModifierPriceTaxRate { get { return ModifierPrice?.TaxRate; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual Taxes ModifierPriceTax { get { return ModifierPrice?.tax; } }
        #endregion

        #region Cost
        [TextJsonIgnore, JsonIgnore]
        public virtual Prices CostPrice { get { return GetPrice_RAW(PriceLevels.CostId); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? CostPriceBrutto {
            get { return CostPrice?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(PriceLevels.CostId, null, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? CostPriceNetto {
            get { return CostPrice?.netto; }
            set { SetPriceNettoAndCalcBruttoTaxAmount(PriceLevels.CostId, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? CostPriceTaxAmount { get { return CostPrice?.taxamount; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? CostPriceTaxRate { get { return CostPrice?.TaxRate; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual Taxes CostPriceTax { get { return CostPrice?.tax; } }
        #endregion

        #region Custom
        /// <summary>
        /// The custom prices are addressed by the price level's grid index 1 to 5 instead of a
        /// level id. The Guid.Empty argument is ignored because SetPriceBruttoAndCalcNettoTaxAmount
        /// prefers gridIdx whenever it is not null.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? Custom1PriceBrutto {
            get { return GetPrice_ByGridIdx_RAW(1)?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(Guid.Empty, 1, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? Custom2PriceBrutto {
            get { return GetPrice_ByGridIdx_RAW(2)?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(Guid.Empty, 2, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? Custom3PriceBrutto {
            get { return GetPrice_ByGridIdx_RAW(3)?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(Guid.Empty, 3, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? Custom4PriceBrutto {
            get { return GetPrice_ByGridIdx_RAW(4)?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(Guid.Empty, 4, value); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? Custom5PriceBrutto {
            get { return GetPrice_ByGridIdx_RAW(5)?.brutto; }
            set { SetPriceBruttoAndCalcNettoTaxAmount(Guid.Empty, 5, value); }
        }
        #endregion

        #endregion

        #region DevGroups

        /// <summary>
        /// This is true only when the link set is loaded and holds at least one entry.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual bool AreDevGroupsSet { get { return article2devgroups.IsInitNotEmpty(); } }

        /// <summary>
        /// Link entries whose device group is not initialised are skipped from the joined list. An
        /// unset or empty list gives null rather than an empty string.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual string AllDevGroupsNames {
            get { var ll = AllDevGroups; return ll.IsNotNOE() ? string.Join(", ", ll.Where(g => g.IsInit()).Select(g => g.name)) : null; }
            set { }
        }

        /// <summary>
        /// The getter orders by the link's own displayweight. The setter replaces every link,
        /// orders the new groups by the device group's displayweight, and renumbers them 0, 1, 2
        /// and so on. This keeps the DevGroup0 to DevGroup4 slot properties consistent with the
        /// list. When the set is not loaded, the setter does nothing.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual IList<DevGroups> AllDevGroups {
            get { return !article2devgroups.IsInit() ? null : article2devgroups.OrderBy(adg => adg.displayweight).Select(adg => adg.devgroup).ToList(); }
            set {
                if (!article2devgroups.IsInit())
                    return;
                article2devgroups.Clear();
                if (value == null)
                    return;
                int displayWeight = 0;
                foreach (var g in value.OrderBy(dg => dg.displayweight))
                    article2devgroups.Add(new Article2DevGroups(g, this, displayWeight++));
            }
        }


        #region DevGroup0

        /// <summary>
        /// Slot N means the link whose displayweight equals N, and only slots 0 to 4 have
        /// properties. Setting null removes that slot's link. Setting a group that already sits in
        /// another slot is silently ignored by SetDevGroup_RAW.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual DevGroups DevGroup0 {
            get { return GetArticle2DevGroup_RAW(0)?.devgroup; }
            set { SetDevGroup_RAW(value, 0); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual string DevGroup0Name { get { return DevGroup0.GetNameInit(); } set { } }
        #endregion

        #region DevGroup1

        [TextJsonIgnore, JsonIgnore]
        public virtual DevGroups DevGroup1 {
            get { return GetArticle2DevGroup_RAW(1)?.devgroup; }
            set { SetDevGroup_RAW(value, 1); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual string DevGroup1Name { get { return DevGroup1.GetNameInit(); } set { } }
        #endregion

        #region DevGroup2

        [TextJsonIgnore, JsonIgnore]
        public virtual DevGroups DevGroup2 {
            get { return GetArticle2DevGroup_RAW(2)?.devgroup; }
            set { SetDevGroup_RAW(value, 2); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual string DevGroup2Name { get { return DevGroup2.GetNameInit(); } set { } }
        #endregion

        #region DevGroup3

        [TextJsonIgnore, JsonIgnore]
        public virtual DevGroups DevGroup3 {
            get { return GetArticle2DevGroup_RAW(3)?.devgroup; }
            set { SetDevGroup_RAW(value, 3); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual string DevGroup3Name { get { return DevGroup3.GetNameInit(); } set { } }
        #endregion

        #region DevGroup4

        [TextJsonIgnore, JsonIgnore]
        public virtual DevGroups DevGroup4 {
            get { return GetArticle2DevGroup_RAW(4)?.devgroup; }
            set { SetDevGroup_RAW(value, 4); }
        }

        [TextJsonIgnore, JsonIgnore]
        public virtual string DevGroup4Name { get { return DevGroup4.GetNameInit(); } set { } }
        #endregion

        #endregion

        #region Recipe
        [TextJsonIgnore, JsonIgnore]
        public virtual Guid? RecipeId { get { return recipe.GetIdNullable(); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string RecipeName { get { return recipe.GetNameInit(); } set { } }
        #endregion

        #region Gr
        [TextJsonIgnore, JsonIgnore]
        public virtual Guid DepartmentId { get { return department.GetId(); } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string DepartmentName { get { return department.GetNameInit(); } set { } }
        #endregion

        #region CommValue
        /// <summary>
        /// When a rate is present it takes precedence over a fixed amount. The display format below
        /// follows the same choice.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual decimal? CommValue { get { return comm_rate ?? comm_brutto; } }

        [TextJsonIgnore, JsonIgnore]
        public virtual string CommValueTextFormat { get { return comm_rate == null ? "N2" : "0.###%"; } }

        /// <summary>
        /// Input ending in "%" is parsed without the sign and stored as a fraction, so "15%" gives
        /// comm_rate 0.15 and comm_brutto null. Plain numbers such as "2.5" give comm_brutto 2.5
        /// and comm_rate null. Empty or unparsable text clears both. The getter's percent format
        /// multiplies by 100, so 0.15 displays again as "15%". Parsing uses the current culture.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual string CommValueDisplay { get { return CommValue?.ToString(CommValueTextFormat); }
            set {
                try {
                    decimal val;
                    if (!string.IsNullOrEmpty(value) && decimal.TryParse(value.TrimEnd('%'), out val)) {
                        if (value.EndsWith("%")) {
                            comm_rate = val / 100M;
                            comm_brutto = null;
                        }
                        else {
                            comm_brutto = val;
                            comm_rate = null;
                        }
                    }
                    else {
                        comm_rate = null;
                        comm_brutto = null;
                    }
                }
                catch (Exception ex) {
                    TraceHelper.Ex(ex, typeof(Articles), false, false);
                    comm_rate = null;
                    comm_brutto = null;
                }
            }
        }
        #endregion

        #region BarcodeTTF
        [TextJsonIgnore, JsonIgnore]
        public virtual string BarcodeTTF { get { return BarcodeHelper.EAN_ttf(barcode); } }
        #endregion

        #region ImageBitmap
        /// <summary>
        /// HasImage only checks the reference, while ImageBitmap also requires the image to be
        /// initialised. An unloaded image proxy therefore gives HasImage true but ImageBitmap null.
        /// </summary>
        [TextJsonIgnore, JsonIgnore]
        public virtual object ImageBitmap { get { return !image.IsInit() ? null : image.GetImageBitmapSmall(); } }
        #endregion

        #region HasImage
        [TextJsonIgnore, JsonIgnore]
        public virtual bool HasImage { get { return image != null; } }
        #endregion

        #region IsDisabledOrDeleted
        [TextJsonIgnore, JsonIgnore]
        public virtual bool IsDisabledOrDeleted { get { return !isactive || isdeleted; } }
        #endregion
        
        
        /// <summary>
        /// Holds the filter for article lists in one of two modes chosen by searchAdvanced. The
        /// simple mode uses one text box; the advanced mode combines every filled field with AND. A
        /// null or empty field means that field does not restrict the result.
        /// </summary>
        public class SearchOptions : BaseSearchOptions {
            private string _simpleInput;

            /// <summary>
            /// One input feeds several criteria at once. The text is stored as the name pattern
            /// and, when it parses as a number, also as barcode and PLU. For example, "1234" sets
            /// advBarcode and advPLU to 1234, while a value too large for int sets only advBarcode.
            /// </summary>
            public string simpleInput {
                get { return _simpleInput; }
                set {
                    _simpleInput = value;
                    advName = value;
                    long lVal;
                    if (long.TryParse(value, out lVal))
                        advBarcode = lVal;
                    int iVal;
                    if (int.TryParse(value, out iVal))
                        advPLU = iVal;
                }
            }

            public bool searchAdvanced;
            public string advName;
            public long? advBarcode;
            public int? advPLU;
            public decimal? advPriceFrom;
            public decimal? advPriceTo;
            public decimal? advQtyFrom;
            public decimal? advQtyTo;
            public bool? advOpenPrice;
            public bool? advTakeAway;
            public bool? advMaster;
            public bool? advStock;
            public bool? advScale;
            public Groups advGroup;
            public decimal? advTaxRate;
            public ModifTemplates advModifTemp;
            public DevGroups advDevGroup;
            
            /// <summary>
            /// IsEmpty checks the criteria of the active mode only, so advanced fields left over
            /// from an earlier search do not count while searchAdvanced is false.
            /// </summary>
            public bool IsEmpty() { return searchAdvanced ? IsAdvancedEmpty() : IsSimpleEmpty(); }
            private bool IsSimpleEmpty() { return string.IsNullOrEmpty(simpleInput); }
            private bool IsAdvancedEmpty() {
                return
                    string.IsNullOrEmpty(advName) &&
                    !advBarcode.HasValue &&
                    !advPLU.HasValue &&
                    !advPriceFrom.HasValue &&
                    !advPriceTo.HasValue &&
                    !advQtyFrom.HasValue &&
                    !advQtyTo.HasValue &&
                    !advTakeAway.HasValue &&
                    !advOpenPrice.HasValue &&
                    !advStock.HasValue &&
                    !advScale.HasValue &&
                    !advMaster.HasValue &&
                    advGroup == null &&
                    !advTaxRate.HasValue &&
                    advModifTemp == null &&
                    advDevGroup == null;
            }
            
            /// <summary>
            /// Returning true on an exception keeps the article in the result. This matches the
            /// inner filter methods, which follow the same rule.
            /// </summary>
            public bool DoFilter(Articles a) {
                try {
                    return !searchAdvanced ? DoSimpleFilter(a) : DoAdvancedFilter(a);
                }
                catch (Exception ex) {
                    TraceHelper.Ex(ex, typeof(Articles.SearchOptions), false, false);
                    return true; // Important: return true: if exception, this article should not be dropped without having been shown.
                }
            }

            /// <summary>
            /// This is an OR search: a Like match on any of the five text fields is enough, as is
            /// an exact PLU or barcode equal to the numbers parsed by the simpleInput setter.
            /// </summary>
            private bool DoSimpleFilter(Articles a) {
                try {
                    if (string.IsNullOrEmpty(simpleInput))
                        return true;
                    return
                        StrHelper.Like(a.name, simpleInput) ||
                        StrHelper.Like(a.receiptname, simpleInput) ||
                        StrHelper.Like(a.displayname, simpleInput) ||
                        StrHelper.Like(a.orgincode, simpleInput) ||
                        StrHelper.Like(a.loyaltycode, simpleInput) ||
                        (advPLU.HasValue && a.plu.HasValue && a.plu.Value == advPLU.Value) ||
                        (advBarcode.HasValue && a.barcode.HasValue && a.barcode.Value == advBarcode.Value);
                }
                catch (Exception ex) {
                    TraceHelper.Ex(ex, typeof(Articles.SearchOptions), false, false);
                    return true; // Important: return true: if exception, this article should not be dropped without having been shown.
                }
            }

            /// <summary>
            /// The price bounds compare against the eat-in brutto. Lifted comparisons with a null
            /// price are false, so articles without an eat-in price drop out as soon as either
            /// bound is set. The quantity bounds likewise require a non-null QtySum, and the
            /// tax-rate test compares against the eat-in price's rate.
            /// </summary>
            private bool DoAdvancedFilter(Articles a) {
                try {
                    return
                    (string.IsNullOrEmpty(advName) ||
                    StrHelper.Like(a.name, advName) ||
                    StrHelper.Like(a.receiptname, advName) ||
                    StrHelper.Like(a.displayname, advName) ||
                    StrHelper.Like(a.orgincode, advName) ||
                    StrHelper.Like(a.loyaltycode, advName)) &&
                    (!advPLU.HasValue || (a.plu.HasValue && a.plu.Value == advPLU.Value)) &&
                    (!advBarcode.HasValue || (a.barcode.HasValue && a.barcode.Value == advBarcode.Value)) &&
                    (!advPriceFrom.HasValue || (a.EatInPriceBrutto >= advPriceFrom.Value)) &&
                    (!advPriceTo.HasValue || (a.EatInPriceBrutto <= advPriceTo.Value)) &&
                    (!advQtyFrom.HasValue || (a.QtySum != null && a.QtySum.Value >= advQtyFrom.Value)) &&
                    (!advQtyTo.HasValue || (a.QtySum != null && a.QtySum.Value <= advQtyTo.Value)) &&
                    (!advOpenPrice.HasValue || a.EatInPriceIsOpenPrice == advOpenPrice.Value) &&
                    (!advTakeAway.HasValue || a.HasTakeawayPrice == advTakeAway.Value) &&
                    (!advMaster.HasValue || a.ismaster == advMaster.Value) &&
                    (!advStock.HasValue || a.isstock == advStock.Value) &&
                    (!advScale.HasValue || a.isscale == advScale.Value) &&
                    (!advTaxRate.HasValue || a.EatInPriceTaxRate == advTaxRate.Value) &&
                    (advGroup == null || (a.group != null && a.group.id == advGroup.id)) &&
                    (advModifTemp == null || (a.modiftemplate != null && a.modiftemplate.id == advModifTemp.id)) &&
                    (advDevGroup == null || (a.article2devgroups.IsInit() && a.article2devgroups.Any(d => d.devgroup.id == advDevGroup.id)));
                }
                catch (Exception ex) {
                    TraceHelper.Ex(ex, typeof(Articles.SearchOptions), false, false);
                    return true; // Important: return true: if exception, this article should not be dropped without having been shown.
                }
            }
        }
        #endregion
        #endregion

        #region SaveOrUpdate, PreSaveOrUpdateActions, PreDelete

        /// <summary>
        /// Newtonsoft.Json also honours this ShouldSerialize naming pattern. isstock is written
        /// only when the "multisite_sync_item_instock" setting is on. PreSyncUpdate covers the
        /// receiving side by restoring the local value when it is not synced.
        /// </summary>
        public virtual bool ShouldSerializeisstock() { // ShouldSerializexxx gets called by ObjectPlus
            return AppSetts.GetCachedBool("multisite_sync_item_instock", false);
        }

        public virtual bool ShouldSerializeimage() { // ShouldSerializexxx gets called by ObjectPlus
            return EntityHelper.GetEntityInit(image)?.ClearLargeImageDataIfSmallIsSet_ReturnIsInit() ?? false;
        }

        public virtual bool ShouldSerializemodiftemplate() { // ShouldSerializexxx gets called by ObjectPlus
            return modiftemplate.IsInit();
        }

        public virtual bool ShouldSerializedepartment() { // ShouldSerializexxx gets called by ObjectPlus
            return department.IsInit();
        }

        public virtual bool ShouldSerializegroup() { // ShouldSerializexxx gets called by ObjectPlus
            return group.IsInit();
        }

        public virtual bool ShouldSerializerecipe() { // ShouldSerializexxx gets called by ObjectPlus
            return recipe.IsInit();
        }

        public virtual bool ShouldSerializeprices() { // ShouldSerializexxx gets called by ObjectPlus
            return prices.IsInit();
        }

        public virtual bool ShouldSerializearticle2devgroups() { // ShouldSerializexxx gets called by ObjectPlus
            return AppSetts.GetCachedBool("multisite_sync_devgroups", false) && article2devgroups.IsInitNotEmpty();
        }

        /// <summary>
        /// Each reference that its ShouldSerialize method rejects is set to null on this instance
        /// before base serialization runs. The entity object itself is changed, not just the
        /// output, so callers must not keep using it as a fully loaded article afterwards.
        /// </summary>
        public override void OnSerializing() {
            if (!ShouldSerializeimage())
                image = null;

            if (!ShouldSerializemodiftemplate())
                modiftemplate = null;

            if (!ShouldSerializedepartment())
                department = null;

            if (!ShouldSerializegroup())
                group = null;

            if (!ShouldSerializerecipe())
                recipe = null;

            if (!ShouldSerializeprices())
                prices = null;

            if (!ShouldSerializearticle2devgroups())
                article2devgroups = null;

            base.OnSerializing();
        }

        /// <summary>
        /// The limits are written into the fields array at idx, and the base method runs afterwards
        /// for every property. Names and descr are cut at 128 characters and displaydescr at 1024.
        /// The two codes are cut at 64 characters and then passed through TrimEmpty2Null.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx) {
            if (propertyName == "name") {
                fields[idx] = name?.Truncate(128);
            }
            else if (propertyName == "displayname") {
                fields[idx] = displayname?.Truncate(128);
            }
            else if (propertyName == "receiptname") {
                fields[idx] = receiptname?.Truncate(128);
            }
            else if (propertyName == "kitchenname") {
                fields[idx] = kitchenname?.Truncate(128);
            }
            else if (propertyName == "descr") {
                fields[idx] = descr?.Truncate(128);
            }
            else if (propertyName == "displaydescr") {
                fields[idx] = displaydescr?.Truncate(1024);
            }
            else if (propertyName == "orgincode") {
                fields[idx] = orgincode?.Truncate(64)?.TrimEmpty2Null();
            }
            else if (propertyName == "loyaltycode") {
                fields[idx] = loyaltycode?.Truncate(64)?.TrimEmpty2Null();
            }
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Requesting a to-many collection, either by name or with "*", adds a join fetch that
        /// repeats the root row once per child. isTransformToRoot is therefore set so the base can
        /// collapse the duplicates. The to-one references are joined only when "@" or their name is
        /// requested.
        /// </summary>
        public override bool EagerLoad(IQueryOver<Articles, Articles> cri, bool isTransformToRoot, params string[] eagerProperties) {
            #region join to-many's

            if (eagerProperties.IsEagerProperty("*", "prices")) {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, a => a.prices);
            }

            if (eagerProperties.IsEagerProperty("*", "article2devgroups")) {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, a => a.article2devgroups);
            }
            #endregion

            #region join to-one's

            if (eagerProperties.IsEagerProperty("@", "modiftemplate")) {
                cri.Fetch(SelectMode.Fetch, a => a.modiftemplate);
            }

            if (eagerProperties.IsEagerProperty("@", "recipe")) {
                cri.Fetch(SelectMode.Fetch, a => a.recipe);
            }

            if (eagerProperties.IsEagerProperty("@", "image")) {
                cri.Fetch(SelectMode.Fetch, a => a.image);
            }
            #endregion

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        public static IList<Articles> ListItems(DbScope dbScope, params string[] eagerProperties) {
            return ListWhereSplit(dbScope, a => a.type == (int)ArticleType.Item, eagerProperties);
        }

        /// <summary>
        /// The main query is cloned once for each requested collection, and each clone is
        /// registered as a future with only that collection fetched. The futures run in one batch,
        /// and NHibernate's session identity map attaches the fetched collections to the same
        /// instances that the main query returns. This avoids one big cartesian join of prices
        /// times device groups. The results of the clones themselves are discarded, and the main
        /// list is ordered by name.
        /// </summary>
        private static IList<Articles> ListWhereSplit(DbScope dbScope, Expression<Func<Articles, bool>> whereExpression,
            params string[] eagerProperties) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(
                (dbs) => {
                    var qo = dbs.QueryOver<Articles>();
                    if (whereExpression != null) {
                        qo.Where(whereExpression);
                    }

                    // eps is a copy of the requested properties, so the collections already
                    // handled by the clones can be removed without touching the caller's array.
                    var eps = new List<string>(eagerProperties ?? new string[0]);
                    if (eagerProperties.IsEagerProperty("*", "prices")) {
                        qo.Clone().EagerLoad("prices").Future();
                        eps.Remove("prices");
                    }

                    if (eagerProperties.IsEagerProperty("*", "article2devgroups")) {
                        qo.Clone().EagerLoad("article2devgroups").Future();
                        eps.Remove("article2devgroups");
                    }
                    
                    // When "*" was requested, the collections are already covered by the clones.
                    // "*" is therefore replaced by a single "@", so the main query joins only
                    // to-one references. Removing "@" first keeps it from appearing twice.
                    if (eagerProperties.IsEagerProperty("*")) {
                        eps.Remove("*");
                        eps.Remove("@");
                        eps.Add("@");
                    }

                    return EntityHelper.EagerLoad(qo, eps.ToArray()).OrderBy(a => a.name).Asc.Future().ToList();
                },
                typeof(Articles)
            );
        }

        public static async Task<IList<Articles>> ListItemsAsync(DbScope dbScope, params string[] eagerProperties) {
            return await ListWhereAsync(dbScope, a => a.type == (int)ArticleType.Item, a => a.name, // where
                null, true, null, null, false, // orderBy, asc, topCount, skipCount, distinctRootEntity
                eagerProperties: eagerProperties);
        }

        /// <summary>
        /// A null expression is added when isActiveOnly is false, leaving ListWhereX to handle the
        /// missing filter. Kitchen notes are ordered by displayweight rather than by name.
        /// </summary>
        public static IList<Articles> ListKitchenNotes(DbScope dbScope, bool isActiveOnly = false,
            params string[] eagerProperties) {
            var wheres = new List<Expression<Func<Articles, bool>>>();
            wheres.Add(a => a.type == (int)ArticleType.KitchenNote);
            wheres.Add(isActiveOnly ? (a => a.isactive) : (Expression<Func<Articles, bool>>)null);
            return ListWhereX(dbScope, beginTransaction: false, isolationLevel: null,
                               whereExpressions: wheres,
                               orderByExpression: a => a.displayweight, orderByAscending: true, maxResults: null, eagerProperties: eagerProperties);
        }
        
        /// <summary>
        /// JoinAlias uses an inner join by default, so labels without a group are never returned,
        /// even when no group filter is given. The alias is what allows the group id and the
        /// group's popup flag to be filtered.
        /// </summary>
        public static IList<Articles> ListLabels(DbScope dbScope, bool isActiveOnly = false, Groups labelGroup = null, bool isLabelGroupPopupOnly = false,
            params string[] eagerProperties) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(
                (dbs) => {
                    var qo = dbs.QueryOver<Articles>().Where(a => a.type == (int)ArticleType.Label);
                    Groups as_group = null;
                    qo.JoinAlias(a => a.group, () => as_group);
                    if (isActiveOnly) {
                        qo.Where(a => a.isactive);
                    }
                    if (labelGroup != null) {
                        qo.Where(a => as_group.id == labelGroup.id);
                    }
                    if (isLabelGroupPopupOnly) {
                        qo.Where(a => as_group.islabelpopup);
                    }
                    return EntityHelper.EagerLoad(qo.OrderBy(a => a.displayweight).Asc, eagerProperties).List(); // return
                },
                typeof(Articles));
        }

        /// <summary>
        /// The article ids that have a price at the level are collected in a detached subquery, and
        /// the outer query then selects articles by those ids. This keeps the joined price rows
        /// from multiplying the results or limiting the eager-loaded price collections to that one
        /// level. A null level returns null without querying.
        /// </summary>
        public static IList<Articles> ListItemsByPriceLevel(DbScope dbScope, PriceLevels pl, params string[] eagerProperties) {
            if (pl == null)
                return null;
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(
                (dbs) => {
                    var qo = DbScope.DetachedQueryOver<Articles>(false).Where(a => a.type == (int)ArticleType.Item);
                    Prices as_price = null;
                    qo.JoinAlias(a => a.prices, () => as_price);
                    qo.Where(a => as_price.pricelvl == pl)
                        .Select(a => a.id);

                    return EntityHelper.EagerLoad(dbs.QueryOver<Articles>().WithSubquery.WhereProperty(r => r.id).In(qo), eagerProperties).List(); // return
                },
                typeof(Articles)
            );
        }

        /// <summary>
        /// The base save and the stock-quantity write run in one transaction. Stock is written only
        /// when the save succeeded and QtyInStock has a value. An exception becomes an ERROR_DB
        /// result that carries the exception text.
        /// </summary>
        public override DbRR Save(DbScope dbScope, bool ignoreValidation = false, Guid? entId = null) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(
                dbs => {
                    var res = base.Save(dbs, ignoreValidation, entId);
                    if (DbRRHelper.IsOk(res)) {
                        if (QtyInStock.HasValue) {
                            StockQty.SetGlobalQty(dbs, this, QtyInStock);
                        }
                    }
                    return res;
                },
                typeof(Articles),
                exceptionBody: ex => new DbRR(this, ex.ToString(), DbRR.DbResult.ERROR_DB)); // return
        }

        /// <summary>
        /// This is the asynchronous twin of Save, with the same order of steps and the same stock
        /// rule inside one transaction.
        /// </summary>
        public override async Task<DbRR> SaveAsync(DbScope dbScope, bool ignoreValidation = false, Guid? entId = null) {
            dbScope = new DbScope(dbScope);
            return await dbScope.RunBodyTransactionAsync(
                async (dbs) => {
                    var res = await base.SaveAsync(dbs, ignoreValidation, entId);
                    if (DbRRHelper.IsOk(res)) {
                        if (QtyInStock.HasValue) {
                            await StockQty.SetGlobalQtyAsync(dbs, this, QtyInStock);
                        }
                    }
                    return res;
                },
                typeof(Articles),
                exceptionBody: ex => new DbRR(this, ex.ToString(), DbRR.DbResult.ERROR_DB)); // return
        }


        /// <summary>
        /// The listed articles are reloaded with their prices fetched eagerly. The distinct-root
        /// transformer collapses the one row per price that the join produces. Each refreshed price
        /// set is then assigned to the caller's instance with the same id, so instances outside
        /// this session see current prices. Null or empty input returns null before any query runs.
        /// </summary>
        public static IList<Articles> RefreshPricesMultiple(
            DbScope dbScope,
            IList<Articles> articles,
            IsolationLevel? isolationLevel = null) {
            if (articles.IsNOE())
                return null;

            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(
                dbs => {
                    var refreshedArticles =
                        dbs.QueryOver<Articles>().Fetch(a => a.prices).Eager.Where(
                            Restrictions.In("id", articles.Select(i => i.id).ToList())).
                            TransformUsing(new DistinctRootEntityResultTransformer()).List();
                        
                    // Somehow the NH query fetching the modified prices isn't updating the prices in the articles (just wants to insert them - with subsequent error "special")
                    if (refreshedArticles != null) {
                        foreach (var refreshedArticle in refreshedArticles) {
                            var existingArticle = articles.FirstOrDefault(a => a.id == refreshedArticle.id);
                            if (existingArticle != null) {
                                existingArticle.prices = refreshedArticle.prices; // Assigning the set of prices directly
                            }
                        }
                    }
                    return refreshedArticles;
                },
                typeof(Articles),
                false,
                isolationLevel);
        }


        /// <summary>
        /// The result of the reload is ignored on purpose. The price set is copied onto this
        /// instance, and the instance itself is returned for chaining.
        /// </summary>
        public virtual Articles RefreshPrices(DbScope dbScope, IsolationLevel? isolationLevel = null) {
            RefreshPricesMultiple(dbScope, new List<Articles>(new[] {this}), isolationLevel);
            return this;
        }

        /// <summary>
        /// Only id, isstock and the two quantities are projected. AliasToBean builds a new Articles
        /// through the parameterless constructor, so all other fields of res hold constructor
        /// defaults. The values are copied onto this instance, but the method returns res, not
        /// this. When no row matches, null comes back and this instance is left unchanged.
        /// </summary>
        public virtual Articles RefreshQtySum(DbScope dbScope, IsolationLevel? isolationLevel = null) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(
                dbs => {
                    Articles dummyArt = null;
                    var res =
                        dbs.QueryOver<Articles>().Where(a => a.id == id).SelectList(
                                                                                    list => list
                                                                                        .Select(a => a.id).WithAlias(() => dummyArt.id)
                                                                                        .Select(a => a.isstock).WithAlias(() => dummyArt.isstock)
                                                                                        .Select(a => a.QtyInStock).WithAlias(() => dummyArt.QtyInStock)
                                                                                        .Select(a => a.QtyPending).WithAlias(() => dummyArt.QtyPending)).
                            TransformUsing(Transformers.AliasToBean<Articles>()).SingleOrDefault();
                    if (res != null) {
                        isstock = res.isstock;
                        QtyInStock = res.QtyInStock;
                        QtyPending = res.QtyPending;
                    }
                    return res;
                },
                typeof(Articles),
                false,
                isolationLevel);
        }

        /// <summary>
        /// Only stock-tracked articles are queried, optionally narrowed to the given articles' ids.
        /// Articles whose stored isstock is false are not returned, so their instances keep the
        /// values they already had. The returned items are projection-only instances built like the
        /// ones in RefreshQtySum.
        /// </summary>
        public static IList<Articles> ListQtySum(
            DbScope dbScope,
            IsolationLevel? isolationLevel = null,
            IEnumerable<Articles> articlesToUpdate = null) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(
                dbs => {
                    Articles dummyArt = null;
                    
                    #region qo
                    var qo = dbs.QueryOver<Articles>().Where(a => a.isstock);
                    if (articlesToUpdate.IsNotNOE()) {
                        // Grouping by id removes duplicates, so passing the same article twice
                        // adds only one id to the IN list.
                        var articleIdsUq = articlesToUpdate.GroupBy(i => i.id).Select(x => x.First().id).ToList();
                        qo.Where(a => a.id.IsIn(articleIdsUq));
                    }
                    #endregion

                    var res =
                        qo.SelectList(
                            list => list
                                .Select(a => a.id).WithAlias(() => dummyArt.id)
                                .Select(a => a.isstock).WithAlias(() => dummyArt.isstock)
                                .Select(a => a.QtyInStock).WithAlias(() => dummyArt.QtyInStock)
                                .Select(a => a.QtyPending).WithAlias(() => dummyArt.QtyPending)).
                            TransformUsing(Transformers.AliasToBean<Articles>()).List();
                    
                    // Somehow the NH query fetching the modified prices isn't updating the prices in the articles (just wants to insert them - with subsequent error "special")
                    if (articlesToUpdate.IsNotNOE() && res.IsNotNOE()) {
                        // Lookup is by id with FirstOrDefault. If the caller passed two instances
                        // with the same id, only the first one is updated.
                        foreach (var refreshedArticle in res) {
                            var existingArticle = articlesToUpdate.FirstOrDefault(a => a.id == refreshedArticle.id);
                            if (existingArticle != null) {
                                existingArticle.isstock = refreshedArticle.isstock;
                                existingArticle.QtyInStock = refreshedArticle.QtyInStock; // Assigning the qties directly
                                existingArticle.QtyPending = refreshedArticle.QtyPending; 
                            }
                        }
                    }
                    return res;
                },
                typeof(Articles),
                false,
                isolationLevel);
        }

        /// <summary>
        /// Kitchen notes receive their fixed group and department, and labels receive their fixed
        /// department, when these references are missing. Existing references are kept. Empty codes
        /// become null here, so the uniqueness checks and the later column writes never see an
        /// empty string.
        /// </summary>
        public override void PreSaveOrUpdateActions(DbScope dbScope) { // PreSaveOrUpdateActions needs to be there for both upon Save and Update, SESSION cache, nested objects

            if (IsKitchenNoteType) {
                if (group == null)
                    group = dbScope.Load<Groups>(Groups.KitchenNoteId);
                if (department == null)
                    department = dbScope.Load<Departments>(Departments.KitchenNoteId);
            }
            else if (IsLabelType) {
                if (department == null)
                    department = dbScope.Load<Departments>(Departments.LabelId);
            }

            if (string.IsNullOrEmpty(orgincode))
                orgincode = null;
            if (string.IsNullOrEmpty(loyaltycode))
                loyaltycode = null;

            if (prices.IsInitNotEmpty()) {
                // If any of the prices are not set and are still persited, they have to be deleted through the belonging collection:
                prices.ExceptWith(prices.Where(p => p.IsNotSet).ToList());

                // Negative amounts of the prices are converted to positive (abs)
                foreach (var p in prices) {
                    // After the unset price rows are removed, every remaining amount is made
                    // non-negative. For example, a brutto of -3.50 is stored as 3.50, and netto
                    // and taxamount are treated the same way independently of each other.
                    if (p.brutto < 0)
                        p.brutto = Math.Abs(p.brutto.Value);
                    if (p.netto < 0)
                        p.netto = Math.Abs(p.netto.Value);
                    if (p.taxamount < 0)
                        p.taxamount = Math.Abs(p.taxamount.Value);
                }
            }
            base.PreSaveOrUpdateActions(dbScope);
        }

        /// <summary>
        /// The returned HQL deletes remove the menu items, modifier items and stock quantities that
        /// reference this article. Each query binds the article itself as the parameter, and the
        /// caller is left to execute them before the delete.
        /// </summary>
        public override IList<IQuery> PreDeleteQueries(DbScope dbScope) {
            return new List<IQuery> {
                dbScope.CreateQuery("delete from " + MenuItems.ClassName + " where article = :pold").SetParameter("pold", this),
                dbScope.CreateQuery("delete from " + ModifItems.ClassName + " where article = :pold").SetParameter("pold", this),
                dbScope.CreateQuery("delete from " + StockQty.ClassName + " where article = :pold").SetParameter("pold", this)
            };
        }

        /// <summary>
        /// Unlike Save, stock is written only when setStockQty is true, and then even if QtyInStock
        /// is null. That null goes on to StockQty.SetGlobalQty.
        /// </summary>
        public virtual DbRR Update(DbScope dbScope, bool ignoreValidation = false, bool setStockQty = false) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction(
                dbs => {
                    var res = base.Update(dbs, ignoreValidation);
                    if (DbRRHelper.IsOk(res) && setStockQty) {
                        StockQty.SetGlobalQty(dbs, this, QtyInStock);
                    }

                    return res;
                },
                typeof(Articles),
                exceptionBody: ex => new DbRR(this, ex.ToString(), DbRR.DbResult.ERROR_DB)); // return
        }

        public virtual async Task<DbRR> UpdateAsync(DbScope dbScope, bool ignoreValidation = false, bool setStockQty = false) {
            dbScope = new DbScope(dbScope);
            return await dbScope.RunBodyTransactionAsync(
                async (dbs) => {
                    var res = await base.UpdateAsync(dbs, ignoreValidation);
                    if (DbRRHelper.IsOk(res) && setStockQty) {
                        await StockQty.SetGlobalQtyAsync(dbs, this, QtyInStock);
                    }
                    return res;
                },
                typeof(Articles),
                exceptionBody: ex => new DbRR(this, ex.ToString(), DbRR.DbResult.ERROR_DB)); // return
        }
        #endregion

        #region ValidateSaveOrUpdate
        /// <summary>
        /// A null propertyName validates every rule. A specific name validates only that field.
        /// When formattedValue is given it replaces the stored value, so a grid edit is checked
        /// before it is assigned. The first failing rule returns; later rules are not checked.
        /// </summary>
        public override
            DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) {
            if (propertyName == null || propertyName == nameof(name)) {
                if (string.IsNullOrEmpty(formattedValue == null ? name : formattedValue as string)) {
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }

            if (propertyName == null || propertyName == nameof(plu)) {
                // PLU is required only for items and labels, each according to its own app
                // setting, and never for kitchen notes. The uniqueness check excludes this
                // article's own id, so re-saving the same PLU passes.
                var pluParam = formattedValue == null ? plu : formattedValue.Object2Int();
                var isPluMandatory = IsItemType ? AppSetts.ArticlePluMandatory : IsLabelType ? AppSetts.LabelPluMandatory : false;
                if (pluParam == null && isPluMandatory) {
                    return new DbRR(this, "PLU must be set!", DbRR.DbResult.ERROR_INVALID);
                }
                if (pluParam != null && !IsPluUnique(dbScope, pluParam.Value, id)) {
                    return new DbRR(this, "PLU must be unique!", DbRR.DbResult.ERROR_INVALID);
                }
            }

            if (propertyName == null || propertyName == nameof(barcode)) {
                var barParam = formattedValue == null ? barcode : formattedValue.Object2Long();
                if (barParam != null && !IsBarcodeUnique(dbScope, barParam.Value, id)) {
                    return new DbRR(this, "Barcode must be unique!", DbRR.DbResult.ERROR_INVALID);
                }
            }

            if (propertyName == null || propertyName == nameof(orgincode)) {
                string oorgincodeParam = formattedValue == null ? orgincode : formattedValue as string;
                if (StrHelper.IsNotNOE(oorgincodeParam) && !IsOrginCodeUnique(dbScope, oorgincodeParam, id)) {
                    return new DbRR(this, "Online Code must be unique!", DbRR.DbResult.ERROR_INVALID);
                }
            }

            // Loyalty-code uniqueness is enforced only while the LoyaltyCodeUnique setting is on.
            // Empty codes are never checked.
            if (propertyName == null || propertyName == nameof(loyaltycode)) {
                string loyaltycodeParam = formattedValue == null ? loyaltycode : formattedValue as string;
                if (StrHelper.IsNotNOE(loyaltycodeParam) && AppSetts.LoyaltyCodeUnique && !IsLoyaltyCodeUnique(dbScope, loyaltycodeParam, id)) {
                    return new DbRR(this, "Loyalty Code must be unique!", DbRR.DbResult.ERROR_INVALID);
                }
            }

            return base.ValidateSaveOrUpdate(
                dbScope,
                propertyName,
                formattedValue); // Has to be last to be executed because base might throw exception to signal normal DB constraint exception to be displayed elsewhere
        }
        #endregion


        #region Price calculation code
        #region GetPrice
        /// <summary>
        /// Recursive function (with optional parameters to be passed-in) which will return the price (and tax info) of the current article based on the supplied price level. In case there's no corresponding price, the next ones in order will be checked.
        /// </summary>
        public virtual Prices GetPrice(
            PriceLevels pl, bool getModifierPrice = false, Prices priceOut = null,
            List<Guid> checkedPlIds = null,
            Dictionary<Guid, PriceLevels> priceLvlsDict = null) {

            // Without loaded price rows nothing can be resolved, so null is returned. The check
            // repeats on every recursive call, but it is always the same collection.
            if (!prices.IsInitNotEmpty())
                return null;

            // This is the early exit for recursive calls. Once priceOut has an open-price flag or
            // a brutto, and also a tax with a rate, no later level can add anything. For example,
            // if eat-in supplied brutto 5 and a taxed rate, the parent's call returns at once.
            if (priceOut != null) {
                if (priceOut.isopenprice || priceOut.brutto.HasValue) {
                    if (priceOut.TaxRate.HasValue)
                        return priceOut;
                }
            }

            if (priceLvlsDict == null)
                priceLvlsDict = PriceLevels.CachedDict;

            // The outermost call creates the accumulator and the visited list. Recursive calls and
            // the modifier fallback receive the accumulator, so every level writes into the same
            // Prices object.
            bool isOutermostLevel = (priceOut == null) || (checkedPlIds == null);

            // An uninitialised level on the first call falls back to the eat-in level from the
            // dictionary, and null is returned if that is missing. Inside the recursion, a parent
            // missing from the dictionary arrives here as null and simply ends that branch.
            if (!pl.IsInit()) {
                if (!isOutermostLevel)
                    return priceOut;
                pl = priceLvlsDict?.TryGetValueOrDefault(PriceLevels.EatInId);
                if (pl == null)
                    return null;
            }

            if (isOutermostLevel) {
                priceOut = new Prices();
                checkedPlIds = new List<Guid>();
            }
            else if (checkedPlIds.Contains(pl.id))
                return priceOut; // We are caught in an endless loop. Error jump out.
            // Every visited level id is recorded. If a parent chain loops back, for example A → B
            // → A, the second visit of A returns immediately instead of recursing forever.
            checkedPlIds.Add(pl.id); // Mark this price level as having been checked

            Prices priceAux = null;

            // An inactive level contributes no row, but its parents are still visited below. On
            // the modifier path, the row comes from the level's cached modifier level, and only if
            // that level is active. On the normal path, modifier-type levels are skipped, so their
            // rows never stand in for an ordinary price.
            if (pl.isactive) {
                if (getModifierPrice) {
                    PriceLevels plMod = PriceLevels.GetCachedModifier(pl.id, priceLvlsDict);
                    if (plMod != null && plMod.isactive) {
                        priceAux = this.prices.FirstOrDefault(p => p.PriceLevelId == plMod.id);
                    }
                }
                else {
                    if (!pl.IsModifierType)
                        priceAux = this.prices.FirstOrDefault(p => p.PriceLevelId == pl.id);
                }

            }

            // Each field is filled only while it is still empty, so the nearest level wins per
            // field: brutto or open-price comes from the first row that has either, and tax from
            // the first row where it is found. For example, an eat-in row with brutto 4.50 and no
            // tax plus a parent row with brutto 5.00 and a tax gives brutto 4.50 with the parent's
            // tax.
            if (priceAux != null) {
                if (!priceOut.isopenprice) {
                    if (!priceOut.brutto.HasValue) {
                        if (priceAux.isopenprice) {
                            priceOut.isopenprice = true;
                        }
                        else {
                            priceOut.brutto = priceAux.brutto;
                        }
                    }
                }
                if (!priceOut.TaxRate.HasValue)
                    priceOut.tax = priceAux.tax;
            }

            // Check parent below
            if (pl.parentpricelvl != null) {
                // The parent is resolved through the dictionary by id rather than through the
                // navigation object, so the cached level with its active flag and parent is used.
                // The return value is ignored because the call fills priceOut in place.
                PriceLevels parentPl = priceLvlsDict?.TryGetValueOrDefault(pl.parentpricelvl.id);
                GetPrice(parentPl, getModifierPrice, priceOut, checkedPlIds, priceLvlsDict); // Recursive self call to check parents below if info could not be found in current entry
            }

            // The fallback pass starts again from the original level with a fresh visited list. If
            // the list filled by the modifier pass were reused, every level id already recorded
            // would stop at once and no ordinary price could be found.
            if (isOutermostLevel && getModifierPrice) {
                // The modifier level was used and nothing was found (neither @modifier nor @modifier's ancestors) (no jump-out was performed) All available ancestor prices that could be found will now be read, starting from the original pl
                GetPrice(pl, false, priceOut, new List<Guid>(), priceLvlsDict);
            }

            return priceOut;
        }
        #endregion
        #endregion

        /// <summary>
        /// Master items are loaded with the same split eager-loading as ListItems, ordered by name.
        /// </summary>
        public static IList<Articles> ListMasters(DbScope dbScope, params string[] eagerProperties) {
            return ListWhereSplit(dbScope, a => a.type == (int)ArticleType.Item && a.ismaster, eagerProperties);
        }

        /// <summary>
        /// The three lookups below match exactly on one column. Which row comes back when several
        /// match is left to GetOneWhere.
        /// </summary>
        public static Articles GetByBarcode(DbScope dbScope, long barcode, params string[] eagerProperties) {
            return GetOneWhere(dbScope, a => a.barcode == barcode, eagerProperties: eagerProperties);
        }

        public static Articles GetByPLU(DbScope dbScope, int plu, params string[] eagerProperties) {
            return GetOneWhere(dbScope, a => a.plu == plu, eagerProperties: eagerProperties);
        }

        public static Articles GetByOrgincode(DbScope dbScope, string orginCode, params string[] eagerProperties) {
            return GetOneWhere(dbScope, a => a.orgincode == orginCode, eagerProperties: eagerProperties);
        }

        /// <summary>
        /// The four uniqueness checks exclude the given id, so an article never conflicts with
        /// itself. Passing an unsaved article's id compares against all stored rows.
        /// </summary>
        public static bool IsPluUnique(DbScope dbScope, int plu, Guid omitId) {
            return IsUniqueWhere(dbScope, a => a.plu == plu && a.id != omitId);
        }

        public static bool IsBarcodeUnique(DbScope dbScope, long barcode, Guid omitId) {
            return IsUniqueWhere(dbScope, a => a.barcode == barcode && a.id != omitId);
        }

        public static bool IsOrginCodeUnique(DbScope dbScope, string orginCode, Guid omitId) {
            return IsUniqueWhere(dbScope, a => a.orgincode == orginCode && a.id != omitId);
        }

        public static bool IsLoyaltyCodeUnique(DbScope dbScope, string loyaltyCode, Guid omitId) {
            return IsUniqueWhere(dbScope, a => a.loyaltycode == loyaltyCode && a.id != omitId);
        }

        /// <summary>
        /// The constructor that takes setMaxPlu uses this result and adds one only when it is above
        /// -1.
        /// </summary>
        public static int GetMaxPlu(DbScope dbScope) {
            return GetMaxProperty<int>(dbScope, "plu");
        }

        /// <summary>
        /// The modifier templates reachable from the article are collected into a set and inserted
        /// beforehand with InsertDummyUq, so the base sync save can reference them. They are
        /// completed with UpdateDummyUq only after that save succeeds; a failed save returns its
        /// result without this second step.
        /// </summary>
        public override DbRR SaveOrUpdateRootSync(DbScope dbScope, Syncs sync) {
            // ModifTemplates can be sent with dummy parts
            HashSet<ModifTemplates> modifDummyEnts = new HashSet<ModifTemplates>();
            if (modiftemplate.IsInit()) {
                modiftemplate.FillUq(modifDummyEnts);
            }
            ModifTemplates.InsertDummyUq(dbScope, modifDummyEnts);

            var res = base.SaveOrUpdateRootSync(dbScope, sync);
            if (DbRRHelper.IsOk(res))
                res = ModifTemplates.UpdateDummyUq(dbScope, modifDummyEnts, sync);
            return res;
        }

        /// <summary>
        /// When isstock is not part of synced data, the incoming value is replaced with the locally
        /// stored one. A remote update then cannot switch stock tracking on or off here.
        /// </summary>
        public override DbRR PreSyncUpdate(DbScope dbScope, Syncs sync) {
            #region Read back isstock from DB if configured not to be included in remote choice
            if (!ShouldSerializeisstock()) {
                bool dbIsStock = BaseEntity<Articles>.GetOneProperty<bool>(dbScope, id, a => a.isstock, true);
                this.isstock = dbIsStock;
            }
            #endregion

            return base.PreSyncUpdate(dbScope, sync);

        }

        /// <summary>
        /// Incoming child collections replace the local ones only when every entry and its price
        /// level or device group is initialised. Referenced entities that do not yet exist locally
        /// are saved first. The first failed save aborts the method with its result, leaving the
        /// work of earlier steps in the scope.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync) {
            #region prices
            if (prices.IsInit() && prices.All(p => p.IsInit() && p.pricelvl.IsInit())) {
                // The article's stored price rows are deleted with raw SQL, and the incoming rows
                // are turned into id-less copies. All of them are therefore inserted as new rows
                // instead of being matched against the deleted ones.
                dbScope.CreateSQLQuery(@"DELETE FROM " + Prices.TableName + @" WHERE articleid = :aid")
                       .SetParameter("aid", this.id)
                       .ExecuteUpdate();

                prices = new HashSet<Prices>(prices.Select(p => p.ShallowCopyNoId()));

                // Taxes and price levels that the prices reference but that do not exist locally
                // are saved before the prices themselves, so that the foreign keys can resolve.
                var ents = prices.Where(p => p.tax.IsInit()).Select(p => p.tax).Distinct().ToList();
                if (ents.IsNotNOE()) {
                    var existingIds = BaseEntity<Taxes>.ListExistById(dbScope, ents.Select(i => i.id).ToList(), true);
                    foreach (var e in ents.Where(i => !existingIds.Contains(i.id))) {
                        var res = e.SaveSync(dbScope, sync);
                        if (DbRRHelper.IsNotOk(res))
                            return res;
                    }
                }

                var ents2 = prices.Where(p => p.pricelvl.IsInit()).Select(p => p.pricelvl).Distinct().ToList();
                if (ents2.IsNotNOE()) {
                    var existingIds = BaseEntity<PriceLevels>.ListExistById(dbScope, ents2.Select(i => i.id).ToList(), true);
                    foreach (var e in ents2.Where(i => !existingIds.Contains(i.id))) {
                        var res = e.SaveSync(dbScope, sync);
                        if (DbRRHelper.IsNotOk(res))
                            return res;
                    }
                }

            }
            else
                prices = null;
            #endregion

            #region article2devgroups
            // Device-group links are handled only when their sync setting is on, in the same
            // delete-and-copy way as the prices. In every other case the set is nulled, so the
            // base sync leaves it alone.
            if (AppSetts.GetCachedBool("multisite_sync_devgroups", false)) {
                if (article2devgroups.IsInit() && article2devgroups.All(d => d.IsInit() && d.devgroup.IsInit())) {
                    dbScope.CreateSQLQuery(@"DELETE FROM " + Article2DevGroups.TableName + @" WHERE articleid = :aid")
                           .SetParameter("aid", this.id)
                           .ExecuteUpdate();

                    article2devgroups = new HashSet<Article2DevGroups>(article2devgroups.Select(p => p.ShallowCopyNoId()));

                    var ents = article2devgroups.Where(d => d.devgroup.IsInit()).Select(d => d.devgroup).Distinct().ToList();
                    if (ents.IsNotNOE()) {
                        var existingIds = BaseEntity<DevGroups>.ListExistById(dbScope, ents.Select(i => i.id).ToList(), true);
                        foreach (var e in ents.Where(i => !existingIds.Contains(i.id))) {
                            var res = e.SaveSync(dbScope, sync);
                            if (DbRRHelper.IsNotOk(res))
                                return res;
                        }
                    }

                }
                else
                    article2devgroups = null;
            }
            else
                article2devgroups = null;
            #endregion

            // Each referenced department, group, modifier template, recipe and image is sync-saved
            // only if its id is missing locally. Existing ones are not overwritten from the
            // incoming data.
            if (department.IsInit()) {
                if (!BaseEntity<Departments>.IsExistById(dbScope, department.id, true)) {
                    var res = this.department.SaveSync(dbScope, sync);
                    if (DbRRHelper.IsNotOk(res))
                        return res;
                }
            }

            if (group.IsInit()) {
                if (!BaseEntity<Groups>.IsExistById(dbScope, group.id, true)) {
                    var res = this.group.SaveSync(dbScope, sync);
                    if (DbRRHelper.IsNotOk(res))
                        return res;
                }
            }

            if (modiftemplate.IsInit()) {
                if (!BaseEntity<ModifTemplates>.IsExistById(dbScope, modiftemplate.id, true)) {
                    var res = this.modiftemplate.SaveSync(dbScope, sync);
                    if (DbRRHelper.IsNotOk(res))
                        return res;
                }
            }

            if (recipe.IsInit()) {
                if (!BaseEntity<Recipes>.IsExistById(dbScope, recipe.id, true)) {
                    var res = this.recipe.SaveSync(dbScope, sync);
                    if (DbRRHelper.IsNotOk(res))
                        return res;
                }
            }

            if (image.IsInit()) {
                if (!BaseEntity<Images>.IsExistById(dbScope, image.id, true)) {
                    var res = this.image.SaveSync(dbScope, sync);
                    if (DbRRHelper.IsNotOk(res))
                        return res;
                }
            }

            // Deal with artikel PK-Violations - plu
            if (plu != null) {
                // When another article already has this PLU, the sync priority decides the
                // outcome. A higher-priority sync clears the PLU on every non-deleted article
                // holding it and bumps their version and modification time. A lower-priority sync
                // drops the incoming PLU instead.
                if (!Articles.IsPluUnique(dbScope, plu.Value, id)) {
                    if (sync.HasHigherPriority()) {
                        dbScope.CreateSQLQuery(@"UPDATE " + TableName + @" SET plu = null, " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC() + @" WHERE plu = :aplu AND isdeleted = :del")
                               .SetParameter("aplu", plu)
                               .SetParameter("del", false)
                               .SetParameter("utc", dbScope.CreatedUTC)
                               .ExecuteUpdate();
                    }
                    else {
                        this.plu = null;
                    }
                }
            }

            // Deal with artikel PK-Violations - barcode
            if (barcode != null) {
                // Barcode conflicts are resolved the same way as PLU conflicts: either the local
                // holders lose the value or the incoming article does.
                if (!Articles.IsBarcodeUnique(dbScope, barcode.Value, id)) {
                    if (sync.HasHigherPriority()) {
                        dbScope.CreateSQLQuery(@"UPDATE " + TableName + @" SET barcode = null, " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC() + @" WHERE barcode = :abar AND isdeleted = :del")
                               .SetParameter("abar", barcode)
                               .SetParameter("del", false)
                               .SetParameter("utc", dbScope.CreatedUTC)
                               .ExecuteUpdate();
                    }
                    else {
                        this.barcode = null;
                    }
                }
            }

            // Deal with artikel PK-Violations - orgincode
            if (orgincode.IsNotNOE() && !Articles.IsOrginCodeUnique(dbScope, orgincode, id)) {
                // The origin code follows the same rule. It is checked only when non-empty, so
                // empty codes never cause a clearing update.
                if (sync.HasHigherPriority()) {
                    dbScope.CreateSQLQuery(@"UPDATE " + TableName + @" SET orgincode = null, " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC() + @" WHERE orgincode = :acod AND isdeleted = :del")
                           .SetParameter("acod", orgincode)
                           .SetParameter("del", false)
                           .SetParameter("utc", dbScope.CreatedUTC)
                           .ExecuteUpdate();
                }
                else {
                    this.orgincode = null;
                }
            }

            // Deal with artikel PK-Violations - loyaltycode
            if (loyaltycode.IsNotNOE() && AppSetts.LoyaltyCodeUnique && !Articles.IsLoyaltyCodeUnique(dbScope, loyaltycode, id)) {
                // Loyalty-code conflicts are resolved only while LoyaltyCodeUnique is on. With the
                // setting off, duplicate loyalty codes are accepted from sync.
                if (sync.HasHigherPriority()) {
                    dbScope.CreateSQLQuery(@"UPDATE " + TableName + @" SET loyaltycode = null, " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC() + @" WHERE loyaltycode = :alcod AND isdeleted = :del")
                           .SetParameter("alcod", loyaltycode)
                           .SetParameter("del", false)
                           .SetParameter("utc", dbScope.CreatedUTC)
                           .ExecuteUpdate();
                }
                else {
                    this.loyaltycode = null;
                }
            }

            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }

        /// <summary>
        /// All price levels and modifier templates are queued as futures before the per-id futures,
        /// so they load in the same batch. The articles' references then resolve from the session.
        /// Ids with no row, including soft-deleted rows read through the IncDeleted variant, yield
        /// null and are filtered out.
        /// </summary>
        public static List<Articles> ListEntitiesForSync(DbScope dbScope, Syncs.SyncRootType? rootType, Guid[] ids, params string[] eagerProperties) {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody(
                (dbs) => {
                    BaseEntity<PriceLevels>.ListFuture(dbs, null, false, "@");
                    BaseEntity<ModifTemplates>.ListFuture(dbs, null, true, "*");

                    return ids.Select(id => GetFutureIncDeleted(dbs, id, eagerProperties)).Where(f => f != null).ToList() // HINT: To avoid DBnull-casting problems, the parts of the expression have been segregated into the following two calls:
                           .Select(f => f.Value).Where(e => e != null).ToList(); // Gets all entities.
                },
                typeof(Articles));
        }

        #region Price calculation code
        #region BruttoNettoCalculation

        /// <summary>
        /// If a taxrate is set cause calculation of the netto amount. Else let netto be null.
        /// </summary>
        public virtual void SetPriceBruttoAndCalcNettoTaxAmount(Guid priceLvlId, int? gridIdx, decimal? brutto) {
            // The target row is chosen by grid index when one is given, otherwise by level id. A
            // null brutto deletes an existing row, or does nothing if no row exists. A missing row
            // is created only when its level can be found; otherwise the value is silently
            // dropped.
            var price = gridIdx != null ? GetPrice_ByGridIdx_RAW(gridIdx.Value) : GetPrice_RAW(priceLvlId);
            if (price != null) {
                if (brutto == null) {
                    prices.Remove(price);
                    return;
                }
            }
            else {
                if (brutto == null)
                    return;
                var pricelvl = gridIdx != null ? PriceLevels.GetCachedOrGetByGridIdx(null, gridIdx.Value) : PriceLevels.GetCachedOrGet(null, priceLvlId);
                if (pricelvl == null)
                    return;
                price = new Prices(this, pricelvl);
                prices.Add(price);
            }

            // Netto and tax amount are derived from brutto only when the row's tax gives a rate.
            // Without a rate, both are cleared so that no stale figures remain next to the new
            // brutto.
            price.brutto = brutto;
            if (price.brutto != null && price.TaxRate != null) {
                price.netto = RItems.Calc_Netto(price.brutto.Value, price.TaxRate.Value);
                price.taxamount = RItems.Calc_TaxAmount_ByBrutto(price.netto.Value, price.brutto.Value);
            }
            else {
                price.netto = null;
                price.taxamount = null;
            }
        }

        /// <summary>
        /// If a taxrate is set cause calculation of the brutto-amount. Else let it be null.
        /// </summary>
        public virtual void SetPriceNettoAndCalcBruttoTaxAmount(Guid priceLvlId, decimal? netto) {
            // This is the reverse direction: brutto becomes netto plus the tax amount computed
            // from the rate. For example, netto 10 with a computed tax amount of 2 stores brutto
            // 12. A null netto on an existing row clears all three amounts but keeps the row,
            // unlike the brutto setter, which removes it.
            var price = GetPrice_RAW(priceLvlId);
            if (price == null) {
                if (netto == null)
                    return;
                var pricelvl = PriceLevels.GetCachedOrGet(null, priceLvlId);
                price = new Prices(this, pricelvl);
                prices.Add(price);
            }

            price.netto = netto;
            if (price.netto != null && price.TaxRate != null) {
                price.taxamount = RItems.Calc_TaxAmount_ByRate(price.netto.Value, price.TaxRate.Value);
                price.brutto = price.netto.Value + price.taxamount.Value;
            }
            else {
                price.taxamount = null;
                price.brutto = null;
            }
        }

        /// <summary>
        /// Sets the tax and recalculates netto and tax amount from brutto.
        /// </summary>
        public virtual void SetPriceTaxAndCalcBruttoNetto(Guid priceLvlId, Taxes tax) {
            // Brutto stays fixed, and netto and tax amount are recomputed from it under the new
            // tax. Setting a tax on a level that has no row yet creates the row with no brutto, so
            // both derived amounts stay null.
            var price = GetPrice_RAW(priceLvlId);
            if (price == null) {
                if (tax == null)
                    return;
                var pricelvl = PriceLevels.GetCachedOrGet(null, priceLvlId);
                price = new Prices(this, pricelvl);
                prices.Add(price);
            }

            price.tax = tax;
            if (price.brutto != null && price.TaxRate != null) {
                price.netto = RItems.Calc_Netto(price.brutto.Value, price.TaxRate.Value);
                price.taxamount = RItems.Calc_TaxAmount_ByBrutto(price.netto.Value, price.brutto.Value);
            }
            else {
                price.netto = null;
                price.taxamount = null;
            }
        }
        #endregion

        /// <summary>
        /// Both lookups return null when the price set is not loaded. The first row that matches is
        /// returned, so the collection is expected to hold at most one row per level or grid index.
        /// </summary>
        private Prices GetPrice_RAW(Guid priceLvlId) {
            if (!prices.IsInit())
                return null;
            return this.prices.FirstOrDefault(p => p.PriceLevelId == priceLvlId);
        }

        private Prices GetPrice_ByGridIdx_RAW(int gridIdx) {
            if (!prices.IsInit())
                return null;
            return this.prices.FirstOrDefault(p => p.PriceLevelGridIdx == gridIdx);
        }

        #endregion

        #region DevGroups 

        /// <summary>
        /// A slot is identified by the link's displayweight, and null is returned for an unloaded
        /// set or an empty slot.
        /// </summary>
        private Article2DevGroups GetArticle2DevGroup_RAW(int displayWeight) {
            if (!article2devgroups.IsInit())
                return null;
            return this.article2devgroups.FirstOrDefault(d => d.displayweight == displayWeight);
        }

        /// <summary>
        /// With the set not loaded the call does nothing. A null group empties the slot. A group
        /// that already occupies a different slot is ignored, so the same device group never
        /// appears twice. Otherwise an empty slot gets a new link, and an occupied slot has its
        /// link's group replaced.
        /// </summary>
        private void SetDevGroup_RAW(DevGroups newDevGroup, int displayWeight) {
            if (!article2devgroups.IsInit())
                return;

            var art2devgr = GetArticle2DevGroup_RAW(displayWeight);
            if (newDevGroup == null) {
                if (art2devgr != null)
                    article2devgroups.Remove(art2devgr);
                return;
            }

            if (article2devgroups.Any(x => x.displayweight != displayWeight && x.devgroup.id == newDevGroup.id))
                return;

            if (art2devgr == null) {
                article2devgroups.Add(new Article2DevGroups(newDevGroup, this, displayWeight));
                return;
            }

            art2devgr.devgroup = newDevGroup;
        }

        #endregion

        #region Property names
        /// <summary>
        /// These string constants give the property names used when columns or properties are
        /// referenced by text, as in TruncateSaveOrUpdate's checks or query criteria. They must
        /// match the mapped property names exactly.
        /// </summary>
        public class Properties {
            public const string id = "id";
            public const string name = "name";
            public const string displayname = "displayname";
            public const string receiptname = "receiptname";
            public const string kitchenname = "kitchenname";
            public const string groupid = "groupid";
            public const string departmentid = "departmentid";
            public const string barcode = "barcode";
            public const string expirydate = "expirydate";
            public const string ismaster = "ismaster";
            public const string plu = "plu";
            public const string orgincode = "orgincode";
            public const string orgintype = "orgintype";
            public const string loyaltycode = "loyaltycode";
            public const string type = "type";
            public const string isopenname = "isopenname";
            public const string isscale = "isscale";
            public const string iscomm = "iscomm";
            public const string comm_rate = "comm_rate";
            public const string comm_brutto = "comm_brutto";
            public const string comm_prio = "comm_prio";
            public const string blockdiscount = "blockdiscount";
            public const string freemodif_maxqty = "freemodif_maxqty";
            public const string recommended_brutto = "recommended_brutto";
            public const string isstock = "isstock";
            public const string isfoc = "isfoc";
            public const string descr = "descr";
            public const string isdescrprint = "isdescrprint";
            public const string isdescrkitchenprint = "isdescrkitchenprint";
            public const string displaydescr = "displaydescr";
            public const string isconsolidate = "isconsolidate";
            public const string isprint = "isprint";
            public const string iskitchenprint = "iskitchenprint";
            public const string isdisplayprint = "isdisplayprint";
            public const string onlyreceipttype = "onlyreceipttype";
            public const string isalcohol = "isalcohol";
            public const string isactive = "isactive";
            public const string group = "group";
            public const string department = "department";
            public const string recipe = "recipe";
            public const string modiftemplate = "modiftemplate";
            public const string image = "image";
            public const string cost_tax = "cost_tax";
            public const string prices = "prices";
            public const string article2devgroups = "article2devgroups";
            public const string QtyInStock = "QtyInStock";
            public const string QtyPending = "QtyPending";
        }
        #endregion

        #region enums
        /// <summary>
        /// The type column stores these integer values. The list queries filter on them through
        /// (int) casts, so changing a value would hide existing rows of that type.
        /// </summary>
        public enum ArticleType { Item = 0, KitchenNote = 8, Label = 16 }
        #endregion
    } // class
    #endregion
} // ns
