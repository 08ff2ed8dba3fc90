/*
 * Defines the payment-method entity that NHibernate maps to the payments table. It holds the
 * method's settings columns, enum views over their integer columns, and the static metadata that
 * the static constructor copies into the generic BaseEntity<Payments>. A static two-stage cache
 * keeps the list of methods ordered by displayweight: ReloadCache loads a pre-cache tagged with a
 * remote version, then swaps it into CachedList when asked, so lookups still work during a reload.
 * On save, the validate hooks reject an empty name and the removal of built-in ids.
 * PreSaveOrUpdate and PreSaveOrUpdateActions then fix up currency, nr, isdeleted and type. Before
 * JSON output, serialization hooks drop many-to-one references that are not loaded.
 */
using Newtonsoft.Json;
using NHibernate;
using NHibernate.Criterion;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// One payment method, such as cash or card, with its drawer, rounding, excess and surcharge
    /// settings and its links to a currency, security profile, surcharge article and image.
    /// </summary>
    public class Payments : BaseEntity<Payments>
    {
        //DbTableNames
        public static string TableName = @"payments";
        /// <summary>
        /// Passed to the base class in the static constructor, together with the tables behind the
        /// currency, secprofile and image references.
        /// </summary>
        public static string[] VidTableNames = new string[] { TableName, Currencies.TableName, SecProfiles.TableName, Images.TableName };
        public static string ClassName = @"Payments";  //ClassNames (in DbTableNames): case-sensitive 
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Payments;
        /// <summary>
        /// Copied into the base in the static constructor; it goes with the isdeleted column, which
        /// PreSaveOrUpdateActions resets to false for built-in ids.
        /// </summary>
        public static bool SoftDelete = true;

        //guids
        public static Guid CashId = new Guid("D687710E-D99D-4938-BFC6-D4712552A95B");
        /// <summary>
        /// Fixed ids of built-in rows. IsSystemId compares against them to block deletion, and
        /// PreSaveOrUpdateActions uses some of them to pin the row's type.
        /// </summary>
        public static Guid CreditCardId = new Guid("79215B76-DB38-4D61-BF69-3FE98E2F6501");
        public static Guid GuestId = new Guid("6a6d6039-e70f-406c-bede-f7859c7c3fac");
        public static Guid OnAccountId = new Guid("1bd092f9-1fe7-4c04-b420-d3218b876c88");
        public static Guid EftId = new Guid("327b3995-13f0-4e46-ae18-4bb32901d6b7");
        public static Guid ZapperId = new Guid("a8d8ab4d-ed52-4fea-9b82-edbdaa5c4c82");
        public static Guid SnapScanId = new Guid("4BD2964B-5507-4F60-9AFF-28C9C3A24DE8");
        public static Guid LoyaltyBoxId = new Guid("A6F0B7FA-89F6-42B4-9E80-F1DABD65E725");
        public static Guid AvoId = new Guid("65AB8C38-5E8B-474B-B5AE-C92B65B7424E");
        public static Guid HmsMicrosId = new Guid("03A06E88-0C03-47B2-AE1D-FEB7AACF7040");
        public static Guid HmsQ2bId = new Guid("ECCEE62F-0CC6-4CC6-8993-08DFCA319B20");
        public static Guid HmsHotelierId = new Guid("35E7866C-5DC7-4A30-9EC0-B5E45ECC4FAB");
        public static Guid UberEatsId = new Guid("F5C849AD-ADF1-4363-ABAC-73EC4FE01918");
        public static Guid OrderInId = new Guid("8A19573A-B335-4823-B071-8AA0EE4F1079");
        public static Guid MrDeliveryId = new Guid("3F2B0E30-4B67-400D-A0B8-AEDCFF7C7F97");
        public static Guid BoltId = new Guid("137C87B3-87A2-4A1A-B43B-457E126139DC");

        /// <summary>
        /// Of this second group, IsSystemId includes all but BalanceAdjustmentId, and
        /// PreSaveOrUpdateActions maps none of them to a type.
        /// </summary>
        public static Guid OnlineCreditCardId = new Guid("77CF9B6F-ECCD-421F-BA35-387FF264008D");
        public static Guid OnlineCashId = new Guid("9DFFF2D4-AAD9-4728-BCD9-405BAC825110");
        public static Guid OnlinePaymentId = new Guid("3b48c46e-9480-4ce4-86fc-06cee63af986");
        public static Guid OnlineLoyaltyId = new Guid("6d2fa9cc-90ca-49a0-9307-4e89ca1318a3");
        public static Guid OnlinePromoCodeId = new Guid("29718a3f-ed17-477f-b19c-27c9ce58e2ab");
        public static Guid BalanceAdjustmentId = new Guid("f91e4c11-f7ef-4fe2-be9b-e2e89a5b0b5b");

        public static string ChangeName = @"Change";
        public static string CashbackName = @"Cashback";

        /// <summary>
        /// Name constants that match the property names below. TruncateSaveOrUpdate uses them as
        /// switch keys, EagerLoad as fetch keys, and PreSaveOrUpdate as the column argument for the
        /// max lookup, so each string must keep the exact spelling of its property.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string currencyid = "currencyid";
            public const string descr = "descr";
            public const string type = "type";
            public const string nr = "nr";
            public const string isopencash = "isopencash";
            public const string allowcashback = "allowcashback";
            public const string maxamount = "maxamount";
            public const string minamount = "minamount";
            public const string excessmode = "excessmode";
            public const string tipreduct_rate = "tipreduct_rate";
            public const string displayweight = "displayweight";
            public const string issurcharge = "issurcharge";
            public const string surcharge_trigger_amount = "surcharge_trigger_amount";
            public const string surcharge_type = "surcharge_type";
            public const string surcharge_value = "surcharge_value";
            public const string surcharge_value_min = "surcharge_value_min";
            public const string surcharge_value_max = "surcharge_value_max";
            public const string isopendrawera = "isopendrawera";
            public const string isopendrawerb = "isopendrawerb";
            public const string isopendrawerc = "isopendrawerc";
            public const string isopendrawerd = "isopendrawerd";
            public const string isround = "isround";
            public const string printqty = "printqty";
            public const string backcolor = "backcolor";
            public const string isdeleted = "isdeleted";
            public const string integrationtype = "integrationtype";
            public const string vipcard_required = "vipcard_required";
            public const string isvisible = "isvisible";
            public const string isactive = "isactive";
            public const string currency = "currency";
            public const string surcharge_article = "surcharge_article";
            public const string secprofile = "secprofile";
            public const string image = "image";
        }

        /// <summary>
        /// A new record starts as a Cash method whose excess is given as Change. isopencash,
        /// allowcashback, isround, isvisible and isactive are true, and there is no surcharge with
        /// a zero trigger. Nullable columns are left null on purpose.
        /// </summary>
        public Payments() : base()
        {
            this.typeEnum = PaymentType.Cash;
            this.excessmodeEnum = ExcessMode.Change;
            this.isopencash = true;
            this.allowcashback = true;
            this.isround = true;
            this.issurcharge = false;
            this.surcharge_trigger_amount = 0;
            this.surcharge_typeEnum = SurchargeType.ManualPercentage; 
            this.vipcard_required = false;
            this.isvisible = true;
            this.isactive = true;
            this.isdeleted = false;
            //leave init none props to sql server. e.g. bit etc.
        }
        /// <summary>
        /// Puts the new record after the existing ones: if the highest displayweight is 7, this
        /// gets 8, so List and the cache show it last.
        /// </summary>
        public Payments(DbScope dbScope, bool setMaxDisplayWeight) : this()
        {
            if (setMaxDisplayWeight)
                this.displayweight = GetMaxDisplayweight(dbScope, false) + 1; //set to last rd. order
        }

        /// <summary>
        /// Runs once before Payments is first used. It fills the static fields of the closed
        /// generic BaseEntity&lt;Payments&gt;, which are separate from those of other entity types,
        /// so the base's shared query and save code knows this table and class. The prototype
        /// instance passes through the public constructor defaults.
        /// </summary>
        static Payments()
        {
            BaseEntity<Payments>.Ent = new Payments();
            BaseEntity<Payments>.TableName = TableName;
            BaseEntity<Payments>.VidTableNames = VidTableNames;
            BaseEntity<Payments>.ClassName = ClassName;
            BaseEntity<Payments>.EntityType = EntityType;
            BaseEntity<Payments>.SoftDelete = SoftDelete;
        }



        //cached list
        public static ObservableRangeCollection<Payments> CachedList = new ObservableRangeCollection<Payments>();
        public static CacheVid CachedListVid = new CacheVid(-65535L, default(Guid)); //server vid when cached; needs populated with first cache call
        private static IList<Payments> PreCachedList = null; //pre-caching allows lookups eg. (cached list) while cache is updating
        public static CacheVid PreCachedListVid = new CacheVid(-65535L, default(Guid));
        /// <summary>
        /// Two-stage refresh. A null remoteVid means a full reset: the current remote version is
        /// fetched and the list is reloaded unconditionally. Otherwise the list is reloaded only
        /// when the pre-cache version differs from remoteVid. With applyPreCache, a pending
        /// pre-cache that differs from the live version replaces CachedList in a single ResetRange.
        /// Any exception is logged and returns false, leaving both caches as far as they had got.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache)
        {
            try
            {
                bool isReset = remoteVid == null;

                if (isReset)  
                    remoteVid = RefreshLastRemoteVid(dbScope);

                if (isReset || PreCachedListVid.NotEq(remoteVid)) //!isreset -> client could be ahead if updated during caching
                {
                    // Loads inactive rows too, sorted by displayweight, so the cache holds every
                    // row that List returns.
                    PreCachedList = List(dbScope, false, @"*");
                    PreCachedListVid.Update(remoteVid);
                }

                // Example: with the pre-cache at version 5 and the live list at 4, the list is
                // swapped in and both versions become 5. A call with applyPreCache false instead
                // leaves CachedList at 4 until a later call applies the pending list.
                if (applyPreCache && PreCachedList != null && PreCachedListVid.NotEq(CachedListVid))
                {
                    CachedList.ResetRange(PreCachedList);
                    CachedListVid.Update(remoteVid);
                    // Releasing the pending list makes this check fail on later calls until a new
                    // load fills it again.
                    PreCachedList = null;
                    // Keeping the pre-cache version equal to remoteVid means a later call with the
                    // same version skips the database reload.
                    PreCachedListVid.Update(remoteVid);
                }

                return true;
            }
            catch (Exception exc)
            {
                TraceHelper.Ex(exc, typeof(Payments), false, false);
                return false;
            }
        }



        //data persist columns
        public virtual string descr { get; set; }
        /// <summary>
        /// Stored as an int and normally set through typeEnum. A value outside PaymentType still
        /// casts without error; every IsType check then just returns false.
        /// </summary>
        public virtual int type { get; set; }
        /// <summary>
        /// Filled with the next free number in PreSaveOrUpdate when left null; IsNrUnique checks it
        /// against other rows.
        /// </summary>
        public virtual int? nr { get; set; }
        public virtual bool isopencash { get; set; }
        public virtual bool? isopendrawera { get; set; }
        public virtual bool? isopendrawerb { get; set; }
        public virtual bool? isopendrawerc { get; set; }
        public virtual bool? isopendrawerd { get; set; }
        public virtual bool isround { get; set; }
        public virtual bool allowcashback { get; set; }
        public virtual decimal? maxamount { get; set; }
        public virtual decimal? minamount { get; set; }
        /// <summary>
        /// Stored form of excessmodeEnum. ExcessModeAllowed overrides it with Gratuity when
        /// cashback is not allowed.
        /// </summary>
        public virtual int excessmode { get; set; }
        public virtual decimal? tipreduct_rate { get; set; }
        public virtual int? backcolor { get; set; }
        public virtual bool issurcharge { get; set; }  //whether should add surcharge
        public virtual decimal surcharge_trigger_amount { get; set; }  //total should meet or exceed before surcharge applied
        /// <summary>
        /// Stored form of surcharge_typeEnum. The default 0 is ManualPercentage.
        /// </summary>
        public virtual int surcharge_type { get; set; }
        public virtual decimal? surcharge_value { get; set; }
        public virtual decimal? surcharge_value_min { get; set; }
        public virtual decimal? surcharge_value_max { get; set; }
        public virtual int? printqty { get; set; }
        /// <summary>
        /// Null means no integration. integrationtypeEnum maps null to null and back.
        /// </summary>
        public virtual int? integrationtype { get; set; }
        public virtual bool vipcard_required { get; set; }
        public virtual bool isvisible { get; set; }
        public virtual bool isactive { get; set; }

        //many to one
        //many to one - typical single column
        public virtual Currencies currency { get; set; }
        public virtual SecProfiles secprofile { get; set; }
        public virtual Articles surcharge_article { get; set; }
        public virtual Images image { get; set; }

        //methods

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual PaymentType typeEnum 
        { 
            get { return (PaymentType) type; }
            set { type = (int) value; }
        }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual ExcessMode excessmodeEnum
        {
            get { return (ExcessMode)excessmode; }
            set { excessmode = (int)value; }
        }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual SurchargeType surcharge_typeEnum
        {
            get { return (SurchargeType)surcharge_type; }
            set { surcharge_type = (int)value; }
        }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual IntegrationType? integrationtypeEnum 
        { 
            // Null passes through in both directions, so a missing integration never casts to an
            // enum value.
            get { return integrationtype == null ? (IntegrationType?) null : (IntegrationType)integrationtype; }
            set { integrationtype = value == null ? (int?) null : (int)value; }
        }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsIntegrationTypePayFast { get { return integrationtypeEnum == IntegrationType.PayFast; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeCash { get { return this.typeEnum == PaymentType.Cash; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeCreditCard { get { return this.typeEnum == PaymentType.CreditCard; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeOnAccount { get { return this.typeEnum == PaymentType.OnAccount; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeBalanceAdjustment { get { return this.typeEnum == PaymentType.BalanceAdjustment; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeGuest { get { return this.typeEnum == PaymentType.Guest; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeExternal { get { return this.typeEnum == PaymentType.External; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeZapper { get { return this.typeEnum == PaymentType.Zapper; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeSnapScan { get { return this.typeEnum == PaymentType.SnapScan; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeLoyaltyBox { get { return this.typeEnum == PaymentType.LoyaltyBox; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeAvo { get { return this.typeEnum == PaymentType.Avo; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeHMS_Micros { get { return this.typeEnum == PaymentType.HMS_Micros; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeHMS_Q2B { get { return this.typeEnum == PaymentType.HMS_Q2B; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeHMS_Hotelier { get { return this.typeEnum == PaymentType.HMS_Hotelier; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeUberEats { get { return this.typeEnum == PaymentType.UberEats; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeOrderIn { get { return this.typeEnum == PaymentType.OrderIn; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeMrDelivery { get { return this.typeEnum == PaymentType.MrDelivery; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeBolt { get { return this.typeEnum == PaymentType.Bolt; } }

        /// <summary>
        /// True for any of the three HMS_ types, values 80 to 82.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsTypeHMS { get { return this.IsTypeHMS_Q2B || this.IsTypeHMS_Hotelier || this.IsTypeHMS_Micros; } }

        /// <summary>
        /// Built from the enum member name, so renaming a PaymentType member changes the text
        /// shown.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string typeDisplay { get { return typeEnum.ToString().SpaceULcase(); } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid CurrencyId { get { return EntityHelper.GetId(this.currency); } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDefaultCurrency { get { return this.CurrencyId == Currencies.DefaultId; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string CurrencyNameWithSymbol { get { return !EntityHelper.IsInit(currency) ? null : currency.NameWithSymbol; } }

        /// <summary>
        /// Falls back to 1 when the currency is not loaded, so amounts convert unchanged: 50 stays
        /// 50.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal CurrencyRate { get { return !EntityHelper.IsInit(currency) ? 1 : currency.rate; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string CurrencyCode { get { return !EntityHelper.IsInit(currency) ? null : currency.code; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string SecProfileName { get { return EntityHelper.GetNameInit(this.secprofile); } }

        /// <summary>
        /// Cashback needs the allowcashback flag and a Cash or CreditCard type. With allowcashback
        /// true and type OnAccount the result is false.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsCashBackAllowed { get { return ((!allowcashback) ? false : (IsTypeCash || IsTypeCreditCard)); } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSystemId
        {
            get
            {
                // Checks the fixed id list. A row is built-in only if its id is one of these; its
                // type or name plays no part.
                return this.id == CashId || this.id == CreditCardId || this.id == GuestId || this.id == OnAccountId || this.id == EftId
                    || this.id == ZapperId || this.id == SnapScanId || this.id == LoyaltyBoxId || this.id == AvoId || this.id == HmsMicrosId
                    || this.id == HmsQ2bId || this.id == HmsHotelierId || this.id == UberEatsId || this.id == OrderInId || this.id == MrDeliveryId
                    || this.id == BoltId || this.id == OnlineCashId || this.id == OnlineCreditCardId || id == OnlinePaymentId || id == OnlinePromoCodeId || id == OnlineLoyaltyId;
            }
        }

        /// <summary>
        /// Example: an OnAccount row whose excessmode is Change reports Gratuity, because
        /// IsCashBackAllowed is false for that type.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual ExcessMode ExcessModeAllowed { get { return IsCashBackAllowed ? excessmodeEnum : ExcessMode.Gratuity; } }

        /// <summary>
        /// Each of the four SurchargeType values falls in exactly one of percentage or amount, and
        /// in one of manual or fixed. FixedAmount (11), for example, is an amount type and a fixed
        /// type.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSurchargePercentageType { get { return this.surcharge_typeEnum == SurchargeType.ManualPercentage || this.surcharge_typeEnum == SurchargeType.FixedPercentage; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSurchargeAmountType { get { return this.surcharge_typeEnum == SurchargeType.ManualAmount || this.surcharge_typeEnum == SurchargeType.FixedAmount; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSurchargeManualType { get { return this.surcharge_typeEnum == SurchargeType.ManualPercentage || this.surcharge_typeEnum == SurchargeType.ManualAmount; } }

        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsSurchargeFixedType { get { return this.surcharge_typeEnum == SurchargeType.FixedPercentage || this.surcharge_typeEnum == SurchargeType.FixedAmount; } }

        /// <summary>
        /// Returns null when no image is loaded; otherwise the small bitmap from the image entity.
        /// </summary>
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual object ImageBitmap { get { return !EntityHelper.IsInit(image) ? null : image.GetImageBitmapSmall(); } }



        //enums
        public enum PaymentType : int 
        {
            Cash = 0, //don't change (already logged transactions til yest). itemvoidreasontype [Cash] is -3xx codes
            /// <summary>
            /// These numbers are what the type column stores, so existing members must keep their
            /// values.
            /// </summary>
            CreditCard = 1,
            Guest = 2,
            OnAccount = 3,
            External = 10,
            Zapper = 11,
            SnapScan = 12,
            Como = 15,
            LoyaltyBox = 16,
            Avo = 17,
            BalanceAdjustment = 21,
            UberEats = 23,
            OrderIn = 24,
            MrDelivery = 25,
            Bolt = 26,
            HMS_Micros = 80,
            HMS_Q2B = 81,
            HMS_Hotelier = 82,
        }

        /// <summary>
        /// Values stored in excessmode: the excess is paid back as change or kept as gratuity.
        /// </summary>
        public enum ExcessMode : int
        {
            Change = 0,
            Gratuity = 1
        }

        /// <summary>
        /// Values stored in surcharge_type. The 0 and 1 versus 10 and 11 split is read by the
        /// IsSurcharge checks.
        /// </summary>
        public enum SurchargeType : int
        {
            ManualPercentage = 0,
            ManualAmount = 1,
            FixedPercentage = 10,
            FixedAmount = 11,
        }

        /// <summary>
        /// Values stored in integrationtype; IsIntegrationTypePayFast compares against the one
        /// member.
        /// </summary>
        public enum IntegrationType : int
        {
            PayFast = 500,
        }



        /// <summary>
        /// Changes only the value written into the field array at idx, not the property itself.
        /// name and descr are passed through Truncate with a 128 limit and "..." as the suffix
        /// argument; null stays null because of the ?. operator. Other properties go straight to
        /// the base.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            switch (propertyName)
            {
                case Payments.Properties.name:
                    fields[idx] = name?.Truncate(128, false, @"...");
                    break;
                case Payments.Properties.descr:
                    fields[idx] = descr?.Truncate(128, false, @"...");
                    break;

                default:
                    break;
            }

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// Adds a join fetch for surcharge_article, secprofile or image when Egr.IsEagerProperty
        /// accepts its name from eagerProperties, with "@" as the extra argument. The base then
        /// handles the rest.
        /// </summary>
        public override bool EagerLoad(IQueryOver<Payments, Payments> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            //many to one
            if (Egr.IsEagerProperty(eagerProperties, @"@", Payments.Properties.surcharge_article))
                cri.Fetch(SelectMode.Fetch, p => p.surcharge_article); 

            if (Egr.IsEagerProperty(eagerProperties, @"@", Payments.Properties.secprofile))
                cri.Fetch(SelectMode.Fetch, p => p.secprofile); 

            if (Egr.IsEagerProperty(eagerProperties, @"@", Payments.Properties.image))
                cri.Fetch(SelectMode.Fetch, p => p.image); 

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties); //recursive call from base
        }



        //non-entity methods
        public static IList<Payments> List(DbScope dbScope, bool onlyActive, params string[] eagerProperties)
        {
            // When onlyActive is false the filter is null, so every row is returned, sorted by
            // displayweight.
            return ListWhere(dbScope, !onlyActive ? (Expression<System.Func<Payments, bool>>)null : ((payments) => payments.isactive),
                (payments) => payments.displayweight, null, true, null, null, false, eagerProperties);
        }
        /// <summary>
        /// Async twin of List with the same arguments; the two must be kept in step.
        /// </summary>
        public static async Task<IList<Payments>> ListAsync(DbScope dbScope, bool onlyActive, params string[] eagerProperties)
        {
            return await ListWhereAsync(dbScope, !onlyActive ? (Expression<System.Func<Payments, bool>>)null : ((payments) => payments.isactive), 
                (payments) => payments.displayweight, null, true, null, null, false, eagerProperties);
        }

        /// <summary>
        /// Looks in the static cache first and returns a cached row as it is, whatever
        /// eagerProperties asks for. Only on a miss, or with no match, does it query by id, which
        /// may return null.
        /// </summary>
        public static Payments GetOrCachedById(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            Payments p = CachedList?.FirstOrDefault((cachedP) => cachedP.id == id);

            if (p == null)
                p = Get(null, id, eagerProperties);

            return p;
        }

        /// <summary>
        /// A null propertyName means the whole record is checked. If formattedValue is null, the
        /// stored name is used. A non-string formattedValue becomes null through the as cast and is
        /// rejected as empty.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) //form (dialog) related stuff
        {
            //name required
            if (propertyName == null || propertyName == Payments.Properties.name)
            {
                if (string.IsNullOrEmpty(formattedValue == null ? this.name : formattedValue as string))
                    return new DbRR(this, @"Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }

            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        /// <summary>
        /// Blocks deletion of any id that IsSystemId lists, before the base rules run.
        /// </summary>
        public override DbRR ValidateDelete(DbScope dbScope)
        {
            //system
            if (this.IsSystemId)
                return new DbRR(this, @"Cannot remove system payments", DbRR.DbResult.ERROR_INVALID);

            return base.ValidateDelete(dbScope);
        }

        /// <summary>
        /// For built-in rows on the default currency, the full currency entity is loaded so rate
        /// and other fields are available. A missing nr gets the current maximum plus one: with a
        /// highest nr of 12, the new row gets 13.
        /// </summary>
        public override DbRR PreSaveOrUpdate(DbScope dbScope)
        {
            if (this.IsSystemId && this.IsDefaultCurrency) //reload as above only loads Id + Name (not ancestor props like .rate etc. for calcs)
                this.currency = Currencies.Get(dbScope, Currencies.DefaultId);

            if (!this.nr.HasValue)
                this.nr = GetMaxProperty<int>(dbScope, Payments.Properties.nr, true) + 1;

            return base.PreSaveOrUpdate(dbScope);
        }
        /// <summary>
        /// Same steps as PreSaveOrUpdate with async lookups; the two must be kept in step.
        /// </summary>
        public override async Task<DbRR> PreSaveOrUpdateAsync(DbScope dbScope)
        {
            if (this.IsSystemId && this.IsDefaultCurrency) //reload as above only loads Id + Name (not ancestor props like .rate etc. for calcs)
                this.currency = await Currencies.GetAsync(dbScope, Currencies.DefaultId);

            if (!this.nr.HasValue)
                this.nr = await GetMaxPropertyAsync<int>(dbScope, Payments.Properties.nr, true) + 1;

            return await base.PreSaveOrUpdateAsync(dbScope);
        }

        /// <summary>
        /// Built-in rows are forced undeleted. For the ids in the chain below, type is overwritten
        /// with a fixed value whatever was edited; any other id keeps its type as set.
        /// </summary>
        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            //system records, not allowed to change 
            //update deleted for system records
            if (this.IsSystemId)
                this.isdeleted = false;

            //update type enum
            if (this.id == Payments.CashId)
                this.typeEnum = Payments.PaymentType.Cash;
            else if (this.id == Payments.CreditCardId)
                this.typeEnum = Payments.PaymentType.CreditCard;
            else if (this.id == Payments.GuestId)
                this.typeEnum = Payments.PaymentType.Guest;
            else if (this.id == Payments.OnAccountId)
                this.typeEnum = Payments.PaymentType.OnAccount;
            else if (this.id == Payments.ZapperId)
                this.typeEnum = Payments.PaymentType.Zapper;
            else if (this.id == Payments.SnapScanId)
                this.typeEnum = Payments.PaymentType.SnapScan;
            else if (this.id == Payments.LoyaltyBoxId)
                this.typeEnum = Payments.PaymentType.LoyaltyBox;
            else if (this.id == Payments.AvoId)
                this.typeEnum = Payments.PaymentType.Avo;
            else if (this.id == Payments.HmsMicrosId)
                this.typeEnum = Payments.PaymentType.HMS_Micros;
            else if (this.id == Payments.HmsQ2bId)
                this.typeEnum = Payments.PaymentType.HMS_Q2B;
            else if (this.id == Payments.HmsHotelierId)
                this.typeEnum = Payments.PaymentType.HMS_Hotelier;
            else if (this.id == Payments.UberEatsId)
                this.typeEnum = Payments.PaymentType.UberEats;
            else if (this.id == Payments.OrderInId)
                this.typeEnum = Payments.PaymentType.OrderIn;
            else if (this.id == Payments.MrDeliveryId)
                this.typeEnum = Payments.PaymentType.MrDelivery;
            else if (this.id == Payments.BoltId)
                this.typeEnum = Payments.PaymentType.Bolt;

            base.PreSaveOrUpdateActions(dbScope);
        }

        /// <summary>
        /// omitId excludes the row being edited, so an existing record does not clash with its own
        /// nr.
        /// </summary>
        public static bool IsNrUnique(DbScope dbScope, int nr, Guid omitId)
        {
            return IsUniqueWhere(dbScope, p => p.nr == nr && p.id != omitId, false);
        }

        #region Serialization Utils: added Jul2020

        /// <summary>
        /// Json.NET calls ShouldSerialize methods to decide whether to write the matching property.
        /// Here a reference is written only when it is loaded.
        /// </summary>
        public virtual bool ShouldSerializecurrency()
        {
            return EntityHelper.IsInit(this.currency);
        }
        public virtual bool ShouldSerializesecprofile()
        {
            return EntityHelper.IsInit(this.secprofile);
        }
        public virtual bool ShouldSerializesurcharge_article()
        {
            return EntityHelper.IsInit(this.surcharge_article);
        }
        /// <summary>
        /// Besides answering, this clears the image's large data when a small one is set. It
        /// returns false for an unloaded or missing image.
        /// </summary>
        public virtual bool ShouldSerializeimage()
        {
            return EntityHelper.GetEntityInit(this.image)?.ClearLargeImageDataIfSmallIsSet_ReturnIsInit() ?? false;
        }

        /// <summary>
        /// clear if not initialized Many To Ones 
        /// </summary>
        public override void OnSerializing()
        {
            //cleanse: 'many to ones' if not initialized i.e not serialized.
            if (!ShouldSerializecurrency())
                this.currency = null;
            // Nulling changes this instance itself, not just the output. After serializing,
            // unloaded references on the entity are gone, and a later save would see them as null.
            if (!ShouldSerializesecprofile())
                this.secprofile = null;
            if (!ShouldSerializesurcharge_article())
                this.surcharge_article = null;
            if (!ShouldSerializeimage())
                this.image = null;

            base.OnSerializing();
        }

        #endregion
    }
}
