/*
 * Defines the customer entity, its balance and credit helpers, and the steps it runs before a save
 * or a sync. The static constructor copies the table names, entity type and soft-delete and sync
 * flags into BaseEntity<Customers>, so the shared base code can query and save this type. Contact
 * fields are not stored on the customer: they read and write the primary address. RefreshBalance
 * must run before BalanceSumBrutto or BalanceDailySumBrutto are read, and BalanceAdjustment and
 * BalanceAdjustmentBulk depend on that. PreSyncSaveOrUpdate settles uniqueness conflicts for an
 * incoming customer by sync priority and rebuilds its address rows. SearchOptions filters
 * customers already in memory.
 */
using Microsoft.Data.SqlClient;
using Newtonsoft.Json;
using NHibernate;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using static StandardDataDb.Entities.Receipts;

namespace StandardDataDb.Entities
{
#pragma warning disable 1591
    /// <summary>
    /// The constructor assigns HashSet instances to the ISet-typed addresses and charge_articles
    /// properties, so these concrete set types are registered for data contract serialization.
    /// </summary>
    [KnownType(typeof(HashSet<Addresses>))]
    [KnownType(typeof(HashSet<Articles>))]
    public class Customers : BaseEntity<Customers>
    {
		/// <summary>
		/// String names of properties, compared against propertyName in TruncateSaveOrUpdate and
		/// ValidateSaveOrUpdate and passed as eager-load names. Several of them name address-backed
		/// properties rather than columns of the customer table.
		/// </summary>
		public class Properties
		{
			public const string id = "id";
			public const string name = "name";
			public const string nr = "nr";
            public const string birthday = "birthday";
            public const string nip = "nip";
			public const string creditmax = "creditmax";
			public const string vipcard = "vipcard";
			public const string descr = "descr";
			public const string address1 = "address1";
			public const string address2 = "address2";
			public const string country = "country";
			public const string city = "city";
			public const string zip = "zip";
			public const string tel = "tel";
			public const string email = "email";
            public const string website = "website";
			public const string isfinger = "isfinger";
			public const string fingerdata = "fingerdata";
			public const string orgintype = "orgintype";
            public const string orginid = "orginid";
			public const string isactive = "isactive";
			public const string addressid = "addressid";
			public const string orginapiauthid = "orginapiauthid";
			public const string companyid = "companyid";
			public const string address = "address";
			public const string addresses = "addresses";
            public const string charge_articles = "charge_articles";
			public const string company = "company";
		}

        #region extra static fields & props
        public static string TableName = "customers";
        /// <summary>
        /// The vid covers the customer, address and payment tables. Lines further down split it
        /// into a payments-only group and a group for the rest.
        /// </summary>
        public static string[] VidTableNames = { TableName, Addresses.TableName, RPayments.TableName };
        public static string ClassName = "Customers";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Customers;
        public static bool SoftDelete = true;
        public static bool DataSync = true;

        /// <summary>
        /// Static field initializers run in textual order before this body, so every value copied
        /// here is already set. Ent is created first, which runs the instance constructor once.
        /// </summary>
        static Customers()
        {
            Ent = new Customers();
            BaseEntity<Customers>.TableName = TableName;
            BaseEntity<Customers>.VidTableNames = VidTableNames;
            BaseEntity<Customers>.ClassName = ClassName;
            BaseEntity<Customers>.EntityType = EntityType;
            BaseEntity<Customers>.SoftDelete = SoftDelete;
            BaseEntity<Customers>.DataSync = DataSync;
        }
        #endregion

        #region properties
        /// <summary>
        /// This is an optional number. It must be unique among customers (see
        /// ValidateSaveOrUpdate), and NameWithNr shows it after a '#'.
        /// </summary>
        public virtual int? nr { get; set; }
        public virtual string nip { get; set; }
        /// <summary>
        /// When this is null, CreditMaxExe falls back to the company's limit, and creditmax_daily
        /// below follows the same rule.
        /// </summary>
        public virtual decimal? creditmax { get; set; }
        public virtual decimal? creditmax_daily { get; set; }
        public virtual string vipcard { get; set; }
        public virtual string descr { get; set; }
        public virtual DateTime? birthday { get; set; }
        /// <summary>
        /// ListActiveFinger uses isfinger together with fingerdata to select customers.
        /// </summary>
        public virtual bool isfinger { get; set; }
        public virtual byte[] fingerdata { get; set; }
        /// <summary>
        /// The value is stored as an int. orgintypeEnum casts it to and from ReceiptOrginType, and
        /// the constructor defaults it to POS.
        /// </summary>
        public virtual int orgintype { get; set; }
        public virtual int? orginid { get; set; }
        public virtual Guid? orginapiauthid { get; set; }
        public virtual bool isactive { get; set; }
        public virtual Companies company { get; set; }
        public virtual Addresses address { get; set; }
        public virtual ISet<Addresses> addresses { get; set; }
        public virtual ISet<Articles> charge_articles { get; set; }
        /// <summary>
        /// This is not mapped to JSON. It is filled only by RefreshBalance and stays null until
        /// then, or when no payment rows match, because SQL SUM over zero rows yields NULL.
        /// </summary>
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? BalanceSumBrutto { get; set; }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? BalanceDailySumBrutto { get; set; }
        #endregion

        #region not mapped
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsBalanceNull
        {
            // Returns true only when both balances are null: either RefreshBalance has not run, or
            // the customer has no matching payments at all.
            get { return (!BalanceSumBrutto.HasValue) && (!BalanceDailySumBrutto.HasValue); }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReceiptOrginType orgintypeEnum
        {
            // The cast does not check range, so an int with no matching enum member gives an
            // unnamed enum value.
            get { return (ReceiptOrginType)orgintype; }
            set { orgintype = (int)value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string OrginTypeDisplay
        {
            get { return orgintypeEnum.ToString().SpaceULcase(); }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string CompanyName
        {
            get { return company.GetNameInit(); }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? CreditMaxExe
        {
            // The customer's own limit wins. For example, creditmax null with a company limit of
            // 500 gives 500, and with no company limit as well the result is null. The setter
            // writes only the customer's own value, so the company limit is never changed here.
            get { return creditmax ?? company.GetEntityInit()?.creditmax; }
            set { creditmax = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual decimal? CreditMaxDailyExe
        {
            // The daily limit uses the same fallback to the company's creditmax_daily as
            // CreditMaxExe.
            get { return creditmax_daily ?? company.GetEntityInit()?.creditmax_daily; }
            set { creditmax_daily = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string country
        {
            // This property and the ones that follow pass through to the primary address. When
            // address.IsInit() is false, getters return null and setters discard the value. They
            // are JsonIgnore because the address itself carries these values.
            get { return address.IsInit() ? address.country : null; }
            set { if (address.IsInit()) address.country = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string state
        {
            get { return address.IsInit() ? address.state : null; }
            set { if (address.IsInit()) address.state = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string city
        {
            get { return address.IsInit() ? address.city : null; }
            set { if (address.IsInit()) address.city = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string zip
        {
            get { return address.IsInit() ? address.zip : null; }
            set { if (address.IsInit()) address.zip = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string address1
        {
            get { return address.IsInit() ? address.address1 : null; }
            set { if (address.IsInit()) address.address1 = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string address2
        {
            get { return address.IsInit() ? address.address2 : null; }
            set { if (address.IsInit()) address.address2 = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string tel
        {
            get { return address.IsInit() ? address.tel : null; }
            set { if (address.IsInit()) address.tel = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string tel_clean
        {
            get { return address.IsInit() ? address.tel_clean : null; }
            set { if (address.IsInit()) address.tel_clean = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string telareacode
        {
            get { return address.IsInit() ? address.telareacode : null; }
            set { if (address.IsInit()) address.telareacode = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string email
        {
            get { return address.IsInit() ? address.email : null; }
            set { if (address.IsInit()) address.email = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string website
        {
            get { return address.IsInit() ? address.website : null; }
            set { if (address.IsInit()) address.website = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string extrainfo
        {
            get { return address.IsInit() ? address.extrainfo : null; }
            set { if (address.IsInit()) address.extrainfo = value; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int AddressesCount
        {
            // Counts every address in the set, not just the primary one. Returns 0 when the set is
            // not initialized.
            get { return addresses.IsInit() ? addresses.Count : 0; }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string TelWithAreaCode
        {
            // Puts the area code before the number. For example, telareacode "030" and tel "1234"
            // are joined with a space.
            get { return StrHelper.JoinNotNOE(" ", new string[] { telareacode, tel }); }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string NameWithNr
        {
            // nr 42 is rendered as "#42" after the name. A null is passed when there is no number.
            get { return StrHelper.JoinNotNOE(" ", new string[] { name, nr.HasValue ? string.Format("#{0}", nr.Value) : null }); }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DeliveryAddress
        {
            get
            {
                // Only the street lines and the city are used: zip and country are left out,
                // unlike AddressInvoice.
                return StrHelper.JoinNotNOE(Environment.NewLine, new string[] { address1, address2, city });
            }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string AddressInvoice
        {
            get
            {
                // One line per part, with zip and city sharing a line. Labelled lines appear only
                // when their source value passes IsNotNOE. The phone test checks tel, but the
                // printed value includes the area code, so an area code with no tel prints
                // nothing.
                return StrHelper.JoinNotNOE(Environment.NewLine, new string[] {
                    address1, address2,
                    StrHelper.JoinNotNOE(" ", new string[] {
                        zip, city
                        }),
                    country, 
                    tel.IsNotNOE()?"Tel "+TelWithAreaCode : null,
                    email.IsNotNOE() ? "E-mail " + email : null,
                    website,
                    nip.IsNotNOE() ? "VAT " + nip : null
                    });
            }
        }
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string AllChargeArticleNames
        {
            // Returns the names of initialized articles, separated by commas, or null when the set
            // is not initialized or is empty. The setter discards any assigned value.
            get { return charge_articles.IsInitNotEmpty() ? string.Join(", ", charge_articles.Where(g => g.IsInit()).Select(g => g.name)) : null; }
            set { }
        }
        #endregion

        #region constructors
        /// <summary>
        /// A new customer starts active and not deleted. It has one fresh address, created with
        /// this customer passed in, which serves both as the primary address and as the only member
        /// of addresses. Because of that, the address-backed properties work on new instances.
        /// </summary>
        public Customers()
        {
            isfinger = false;
            orgintypeEnum = ReceiptOrginType.POS;
            isactive = true;
            isdeleted = false;
            address = new Addresses(this);
            addresses = new HashSet<Addresses>() { address };
            charge_articles = new HashSet<Articles>();
        }
        #endregion

        #region vids and syncs
        /// <summary>
        /// These caches hold the last vid seen for the non-payment tables and for the payment
        /// table, each separately.
        /// </summary>
        public static CacheVid LastRemoteVidNoBalance = new CacheVid();
        public static CacheVid LastRemoteVidBalanceOnly = new CacheVid();
        public static string[] VidTableNamesBalanceOnly = { RPayments.TableName };
        /// <summary>
        /// Because of the field order, this runs after VidTableNames is set. Removing the RPayments
        /// table leaves the customers and addresses tables.
        /// </summary>
        public static string[] VidTableNamesNoBalance = VidTableNames.Except(VidTableNamesBalanceOnly).ToArray();

        /// <summary>
        /// Reads the latest vid for both table groups and stores each in its own cache with the
        /// current config id. Both caches are then passed to LastRemoteVid.UpdateMax, whose result
        /// is returned. Keeping the groups apart can show whether only payment rows changed. If the
        /// body throws, the current LastRemoteVid is returned unchanged.
        /// </summary>
        public static CacheVid RefreshLastRemoteVid(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope, false);
            Func<DbScope, CacheVid> runBody = new Func<DbScope, CacheVid>((dbs) =>
            {
                Guid cfgid = DbVars.CurrentCfgId;
                // Both futures are created before either Value is read, so NHibernate can send the
                // two queries in one batch.
                var futVid = DbFactory.GetTableVidFuture(dbs, VidTableNamesNoBalance);
                var futVidBO = DbFactory.GetTableVidFuture(dbs, VidTableNamesBalanceOnly);

                // A missing vid is stored as 0 ticks.
                LastRemoteVidNoBalance.Update(futVid.Value?.Ticks ?? 0, cfgid);
                LastRemoteVidBalanceOnly.Update(futVidBO.Value?.Ticks ?? 0, cfgid);

                return LastRemoteVid.UpdateMax(LastRemoteVidNoBalance, LastRemoteVidBalanceOnly);
            });
            return dbScope.RunBody(
                runBody,
                typeof(Customers),
                exceptionBody: (ex) =>
                {
                    return LastRemoteVid;
                });
        }
        #endregion

        #region overrides
        /// <summary>
        /// Clamps string values just before they are written: name and descr to 128 characters, nip
        /// to 32, vipcard to 256. vipcard is then passed through TrimEmpty2Null. The values come
        /// from the entity's properties, not from fields[idx], and a null stays null. The base
        /// handling always runs afterwards.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == Customers.Properties.name)
            {
                fields[idx] = name?.Truncate(128);
            } 
            else if (propertyName == Customers.Properties.descr)
            {
                fields[idx] = descr?.Truncate(128);
            } 
            else if (propertyName == Customers.Properties.nip)
            {
                fields[idx] = nip?.Truncate(32);
            } 
            else if (propertyName == Customers.Properties.vipcard)
            {
                fields[idx] = vipcard?.Truncate(256)?.TrimEmpty2Null();
            }
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }
        /// <summary>
        /// Egr.Single adds joins to company and address. Fetching a collection repeats the root row
        /// once for each child, so the addresses and charge_articles branches force
        /// isTransformToRoot before the base EagerLoad runs.
        /// </summary>
        public override bool EagerLoad(IQueryOver<Customers, Customers> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, Egr.Single))
            {
                cri
                    .Fetch(SelectMode.Fetch, c => c.company)
                    .Fetch(SelectMode.Fetch, c => c.address)
                    ;                
            }
            if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.addresses))
            {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, c => c.addresses);
            }
            if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.charge_articles))
            {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, c => c.charge_articles);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }
        #endregion

        #region static list,get
        public static IList<Customers> List(DbScope dbScope, params string[] eagerProperties)
        {
            return ListWhereSplit(dbScope, null, eagerProperties);
        }
        /// <summary>
        /// Fetching both collections in one query would multiply the rows. Instead, each requested
        /// collection is fetched by a cloned query registered as a future, and its name is removed
        /// from egP. The root query runs in the same future batch, and the session fills the
        /// collections on the same entity instances. Results are ordered by name.
        /// </summary>
        private static IList<Customers> ListWhereSplit(DbScope dbScope, Expression<Func<Customers, bool>> whereExpression, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope, false);
            return dbScope.RunBody<List<Customers>>((dbs) => {
                var cri = dbs.QueryOver<Customers>();
                if (whereExpression != null)
                {
                    cri.Where(whereExpression);
                }
                // A null eagerProperties is treated as an empty list, so Remove and Add work.
                List<string> egP = (eagerProperties ?? new string[] { }).ToList();
                if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.addresses))
                {
                    cri.Clone().EagerLoad(new string[] { Properties.addresses }).Future();
                    egP.Remove(Properties.addresses);
                }
                if (Egr.IsEagerProperty(eagerProperties, Egr.All, Properties.charge_articles))
                {
                    cri.Clone().EagerLoad(new string[] { Properties.charge_articles }).Future();
                    egP.Remove(Properties.charge_articles);
                }
                // Once the collections are handled separately, a plain Collection request is
                // reduced to Object. Egr.Single is removed before it is added back so it appears
                // only once.
                if (Egr.IsEagerProperty(eagerProperties, Egr.All))
                {
                    egP.Remove(Egr.Single);
                    egP.Remove(Egr.All);
                    egP.Add(Egr.Single);
                }
                // After the removals, egP holds only what the root query still needs to fetch
                // itself.
                return cri
                    .EagerLoad(egP.ToArray())
                    .OrderBy(c => c.name)
                    .Asc
                    .Future()
                    .ToList()
                    ;
            });
        }
        public static IList<Customers> ListActiveFinger(DbScope dbScope, params string[] eagerProperties)
        {
            // Selects customers that are active, flagged for finger use and have fingerdata,
            // ordered by name like List.
            return ListWhereSplit(dbScope, c => c.isfinger && c.fingerdata != null && c.isactive, eagerProperties);
        }
        /// <summary>
        /// Resolves a customer from a string, a Guid or an int. A string is tried as an int first,
        /// so "123" is looked up as a number, never as an id. A string that parses as neither, and
        /// any other type, return null.
        /// </summary>
        public static Customers GetByObject(DbScope dbScope, Object customerObj, params string[] eagerProperties)
        {
            if (customerObj == null)
            {
                return null;
            }
            if (customerObj is string)
            {
                int nr;
                if (Int32.TryParse((string)customerObj, out nr))
                {
                    return GetByNr(null, nr, eagerProperties);
                }
                Guid id;
                if (Guid.TryParse((string)customerObj, out id))
                {
                    return Customers.Get(null, id, eagerProperties);
                }
            } 
            else if (customerObj is Guid)
            {
                Guid id = (Guid)customerObj;
                return Customers.Get(null, id, eagerProperties);
            } 
            else if (customerObj is int)
            {
                int nr = (int)customerObj;
                return GetByNr(null, nr, eagerProperties);
            }
            return null;
        }
        public static Customers GetByNr(DbScope dbScope, int nr, params string[] eagerProperties)
        {
            return GetOneWhere(dbScope, c => c.nr == nr, eagerProperties: eagerProperties);
        }
        public static Customers GetByVIPcard(DbScope dbScope, string vipcard, params string[] eagerProperties)
        {
            // A null or empty card returns null without running a query.
            if (string.IsNullOrEmpty(vipcard))
            {
                return null;
            }
            return GetOneWhere(dbScope, c => c.vipcard == vipcard, eagerProperties: eagerProperties);
        }
        public static Customers GetByOrginId(DbScope dbScope, int orginId, params string[] eagerProperties)
        {            
            return GetOneWhere(dbScope, (c) => c.orginid == orginId, eagerProperties: eagerProperties);
        }
        public static async Task<Customers> GetByOrginIdAsync(DbScope dbScope, int orginId, params string[] eagerProperties)
        {
            return await GetOneWhereAsync(dbScope, (c) => c.orginid == orginId, eagerProperties: eagerProperties);
        }
        #endregion

        #region validate
        /// <summary>
        /// if propertyName=null, then all properties are validated else only the propertyName is validated. formattedValue must be set 
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            if (propertyName == null || propertyName == Properties.name)
            {
                // "as string" turns a formattedValue that is not a string into null, which then
                // fails as an empty name.
                string value = (formattedValue == null) ? name : formattedValue as string;
                if (string.IsNullOrEmpty(value))
                {                    
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }
            if (propertyName == null || propertyName == Properties.nr)
            {
                // A null value skips the nr check, so any number of customers may have no nr. The
                // same holds for vipcard and orginid below.
                int? value = (formattedValue == null) ? nr : formattedValue.Object2Int();
                if (value.HasValue)
                {
                    if (!IsNrUnique(dbScope, value.Value, id))
                    {
                        return new DbRR(this, "Number must be unique!", DbRR.DbResult.ERROR_INVALID);
                    }
                }
            }  
            if (propertyName == null || propertyName == Properties.vipcard)
            {
                string value = (formattedValue == null) ? vipcard : formattedValue as string;
                if (value.IsNotNOE())
                {
                    if (!IsCardDataUnique(dbScope, value, id))
                    {
                        return new DbRR(this, "Card Data must be unique!", DbRR.DbResult.ERROR_INVALID);
                    }
                }
            }
            if (propertyName == null || propertyName == Properties.orginid)
            {
                int? value = (formattedValue == null) ? orginid : formattedValue.Object2Int();
                if (value.HasValue)
                {
                    if (!IsOrginIdUnique(dbScope, value.Value, id))
                    {
                        return new DbRR(this, "Online Code must be unique!", DbRR.DbResult.ERROR_INVALID);
                    }
                }
            }  
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }
        #endregion

        #region XX actions
        /// <summary>
        /// Runs each address's pre-save actions before the customer's own base actions.
        /// </summary>
        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            if (addresses.IsInitNotEmpty())
            {
                foreach (var a in addresses)
                {
                    a.PreSaveOrUpdateActions(dbScope);
                }
            }
            base.PreSaveOrUpdateActions(dbScope);
        }
        /// <summary>
        /// Computes two sums of total_brutto over active payments on finished receipts. Receipts of
        /// type BalancePayment count negatively, and all others count positively. For example,
        /// charges of 30 and 20 and a balance payment of 25 give 30+20-25 = 25. The daily sum also
        /// joins through clockins to eods and keeps only EOD-type eods whose ended is null.
        /// </summary>
        public virtual void RefreshBalance(DbScope dbScope)
        {
            dbScope = new DbScope(dbScope, false);
            dbScope.RunBody(
                (dbs) => {
                    // we dont differentiate payments types (RCash, RCheck, etc.)
                    string q = $"select sum(CASE WHEN r.{Receipts.Properties.type}={(int)Receipts.ReceiptType.BalancePayment} THEN -rp.{RPayments.Properties.total_brutto} ELSE rp.{RPayments.Properties.total_brutto} END)"
                            + $" from {RPayments.TableName} rp inner join {Receipts.TableName} r on rp.receiptid=r.id"
                            + $" where rp.{RPayments.Properties.customerid}='{this.id}' and r.{Receipts.Properties.status}={(int)Receipts.ReceiptStatus.Finished} and rp.{RPayments.Properties.status}={(int)RPayments.RPaymentStatus.Active}"
                        ;                     
                    // Both FutureValue queries are registered before either Value is read, so they
                    // go to the database together.
                    var futBalance = dbs.CreateSQLQuery(q).FutureValue<decimal?>();
                    // daily
                    string qd = $"select sum(CASE WHEN r.{Receipts.Properties.type}={(int)Receipts.ReceiptType.BalancePayment} THEN -rp.{RPayments.Properties.total_brutto} ELSE rp.{RPayments.Properties.total_brutto} END)"
                            + $" from {RPayments.TableName} rp inner join {Receipts.TableName} r on rp.receiptid=r.id"
                            + $" inner join {Clockins.TableName} c on r.clockinid=c.id inner join {Eods.TableName} e on c.eodid=e.id"
                            + $" where rp.{RPayments.Properties.customerid}='{this.id}' and r.{Receipts.Properties.status}={(int)Receipts.ReceiptStatus.Finished} and rp.{RPayments.Properties.status}={(int)RPayments.RPaymentStatus.Active}"
                            + $" and e.{Eods.Properties.ended} is null and e.{Eods.Properties.type}={(int)Eods.EodType.EOD}"
                        ;
                    var futBalanceDaily = dbs.CreateSQLQuery(qd).FutureValue<decimal?>();
                    this.BalanceSumBrutto = futBalance.Value;                    
                    this.BalanceDailySumBrutto = futBalanceDaily.Value;
                    return true;
                });
        }
        /// <summary>
        /// Requires a logged-in and clocked-in user. In one transaction, it creates a finished
        /// BalanceAdjustment receipt and refreshes the balance. It then adds one payment worth the
        /// difference to newBalance. For example, a balance of 25 and a target of 10 give -15.
        /// Because this receipt type is not BalancePayment, its amount counts positively, so the
        /// next refresh gives 25 + (-15) = 10. Returns null on success and an RR holding the
        /// exception on failure.
        /// </summary>
        public static RR BalanceAdjustment(DbScope dbScope, Customers customer, decimal newBalance, string notes,
            bool handleAuditTrail = false, Users exeUser = null, FnNumbers fnnr = FnNumbers.Balance_Adjustment
            )
        {            
            if (!DbVars.IsLoggedIn)
                return new RR("You must be logged in!", true);
            if (!DbVars.user.IsClockedIn)
                return new RR("You must be clocked in!", true);
            dbScope = new DbScope(dbScope, false);
            return dbScope.RunBodyTransaction(
                (dbs) => {
                    var rcp = new Receipts(dbs, ReceiptType.BalanceAdjustment, null, DbVars.session, DbVars.user.ActiveClockInOut, null, true, DbVars.CRNR, dbs.CreatedUTC) { isbusy = false, guestsqty = 0 };
                    rcp.SetFinalized(dbs, ReceiptStatus.Finished, dbs.CreatedUTC, false);
                    // The balance is read before the adjustment payment is created, so it excludes
                    // the payment's amount and brutto is the true difference.
                    customer.RefreshBalance(dbs);
                    decimal brutto = newBalance - (customer.BalanceSumBrutto ?? 0);
                    // GetIncDeleted finds the balance-adjustment payment record even if it has
                    // been soft-deleted.
                    var payment = BaseEntity<Payments>.GetIncDeleted(dbs, Payments.BalanceAdjustmentId, Egr.All);
                    var rpayment = new RPayments(
                            rcp, payment,
                            brutto, 0, 0, brutto, payment.currency, brutto, customer, null, notes
                        );
                    rcp.rpayments.Add(rpayment);                    
                    rcp.Save(dbs);
                    if (handleAuditTrail)
                    {
                        // The log records the old balance, which is still the pre-adjustment value
                        // because no refresh runs after the save. It also records the target
                        // balance and the difference, in currency format.
                        SecLogs.WriteLog(dbs, fnnr, session: DbVars.session, clockin: DbVars.CurrentClockin, receipt: rcp, rpayment: rpayment,
                            avaluestr: string.Format("Old Balance {0:0.00}", customer.BalanceSumBrutto),
                            avaluedec: customer.BalanceSumBrutto, avaluedecformat: "C", avaluedate: null,
                            bvaluestr: string.Format("New Balance {0:0.00}", newBalance),
                            bvaluedec: newBalance, bvaluedecformat: "C", bvaluedate: null,
                            tvaluestr: "Customer " + customer.NameWithNr,
                            tvaluedec: brutto, tvaluedecformat: "C", tvaluedate: null,
                            exeUser: exeUser, comment: notes
                            );                        
                    }
                    return null;
                    },
                exceptionBody: (ex) =>
                {
                    return new RR(ex);
                }
                );
        }

        /// <summary>
        /// Adjusts each customer in turn to the same target balance. Each call to BalanceAdjustment
        /// gets a null scope and opens its own transaction, so a failure does not undo the
        /// customers already adjusted. progressAction gets the 1-based position, the total, the
        /// customer and that item's result, which stays null for skipped customers.
        /// </summary>
        public static RR BalanceAdjustmentBulk(DbScope dbScope, IList<Customers> customers, decimal newBalance, string notes,
            Func<bool> isStopPressed = null, Action<int, int, Customers, RR> progressAction = null,
            bool skipUnchanged = true, bool handleAuditTrail = false, Users exeUser = null, FnNumbers fnnr = FnNumbers.Balance_Adjustment_Bulk
            )
        {
            if (!DbVars.IsLoggedIn)
                return new RR("You must be logged in!", true);
            if (!DbVars.user.IsClockedIn)
                return new RR("You must be clocked in!", true);
            if (!customers.IsNotNOE())
                return new RR("No customers selected!", true);

            int okCount = 0;
            int skippedCount = 0;
            int failedCount = 0;

            for (int i = 0; i < customers.Count; i++)
            {
                if (isStopPressed != null && isStopPressed())
                {
                    // The count not processed includes the current item. For example, with 10
                    // customers and a stop seen at i = 4, the message reports 6.
                    return new RR($"Cancelled: {okCount} adjusted, {skippedCount} skipped, {customers.Count - i} not processed", false);
                }

                var customer = customers[i];
                RR perItemRR = null;

                // Refresh balance BEFORE comparison
                customer.RefreshBalance(dbScope);

                // A null balance is compared as 0, so with a target of 0, a customer with no
                // payments is skipped.
                if (skipUnchanged && (customer.BalanceSumBrutto ?? 0) == newBalance)
                {
                    skippedCount++;
                }
                else
                {
                    perItemRR = BalanceAdjustment(null, customer, newBalance, 
                        notes,
                        handleAuditTrail:handleAuditTrail, exeUser:exeUser, fnnr:fnnr);

                    if (perItemRR.IsNotOk())
                    {
                        failedCount++;
                    }
                    else
                    {
                        okCount++;
                        // Refresh balance to reflect new state (including daily balance)
                        customer.RefreshBalance(dbScope);
                    }
                }

                if (progressAction != null)
                {
                    progressAction(i + 1, customers.Count, customer, perItemRR);
                }
            }

            // The result is null only when nothing failed, whether or not customers were skipped.
            if (failedCount > 0)
            {
                return new RR($"Done with errors: {okCount} adjusted, {skippedCount} skipped, {failedCount} FAILED", true);
            }

            return null;
        }

        /// <summary>
        /// The omitId exclusion lets an entity keep its own value. The two helpers below work the
        /// same way.
        /// </summary>
        public static bool IsCardDataUnique(DbScope dbScope, string data, Guid omitId)
        {
            return IsUniqueWhere(dbScope, c => c.vipcard == data && c.id != omitId);
        }
        public static bool IsNrUnique(DbScope dbScope, int nr, Guid omitId)
        {
            return IsUniqueWhere(dbScope, c => c.nr == nr && c.id != omitId);
        }
        public static bool IsOrginIdUnique(DbScope dbScope, int orginId, Guid omitId)
        {
            return IsUniqueWhere(dbScope, (c) => c.orginid == orginId && c.id != omitId);
        }
        #endregion

        public static int GetMaxNr(DbScope dbScope)
        {
            return Customers.GetMaxProperty<int>(dbScope, "nr");
        }

        #region XX sync
        /// <summary>
        /// Prepares an incoming synced customer for saving. On a conflict over orginid, nr or
        /// vipcard, a higher-priority sync clears the value on existing local rows and bumps their
        /// vid and modified time through the :utc parameter. Otherwise, an orginid conflict fails
        /// the sync, while a conflicting nr or vipcard is cleared on the incoming record. Address
        /// rows are deleted and rebuilt, and missing company and article rows are saved first.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
            if (orginid.HasValue)
            {
                if (!Customers.IsOrginIdUnique(dbScope, orginid.Value, this.id))
                {
                    if (sync.HasHigherPriority())
                    {
                        // remote current-orginId to null
                        dbScope.CreateSQLQuery("UPDATE " + TableName + " SET orginid = null, " + SQL_ForVidAdd1ModifiedUTC(null) + " WHERE orginid = :coid AND isdeleted = :del")
                                        .SetParameter("coid", this.orginid)
                                        .SetParameter("del", false)                                        
                                        .SetParameter("utc", dbScope.CreatedUTC)
                                        .ExecuteUpdate();                        
                    }
                    else
                    {
                        return new DbRR(this, $"Duplicated orginid={this.orginid} for {this.name} (id={this.id})", DbRR.DbResult.ERROR_INVALID);
                    }
                }
            }
            // nullify address fkeys but preserve ids for later
            dbScope.CreateSQLQuery("UPDATE " + TableName + " SET addressid = null WHERE id = :cid")
                    .SetParameter("cid", this.id)
                    .ExecuteUpdate();              

            // addressid is cleared on the line above first, so this delete of the address rows is
            // not blocked by that foreign key.
            dbScope.CreateSQLQuery("DELETE FROM " + Addresses.TableName + " WHERE customerid = :cid")
                    .SetParameter("cid", this.id)
                    .ExecuteUpdate();
            // The incoming addresses are replaced with shallow copies. The primary address is
            // matched by the old instance's GetId() before ZeroId runs on the copies; if no copy
            // matches, the first copy is used.
            var addressesTemp = addresses.Select(a => a.ShallowCopy()).ToList();

            addresses = new HashSet<Addresses>(addressesTemp);
            address = addresses.FirstOrDefault(a => a.id == address.GetId()) ?? addresses.FirstOrDefault();

            addresses.ForEach(a => a.ZeroId(false));

            if (nr.HasValue)
            {
                if (!Customers.IsNrUnique(dbScope, nr.Value, this.id))
                {
                    if (sync.HasHigherPriority())
                    {
                        // remote current-NR to null
                        dbScope.CreateSQLQuery("UPDATE " + TableName + " SET nr = null, " + SQL_ForVidAdd1ModifiedUTC(null) + " WHERE nr = :cnr AND isdeleted = :del")
                                        .SetParameter("cnr", this.nr)
                                        .SetParameter("del", false)
                                        .SetParameter("utc", dbScope.CreatedUTC)
                                        .ExecuteUpdate();
                    }
                    else
                    {
                        // locally set nr to null
                        this.nr = null;
                    }
                }
            }
            // If the set is not initialized, or any member is not initialized, the whole set is
            // set to null. Otherwise, the link rows are deleted and articles not yet in the
            // database are saved first. The first failure is returned.
            if (charge_articles.IsInit())
            {
                if (charge_articles.All(d => d.IsInit()))
                {
                    dbScope.CreateSQLQuery("DELETE FROM " + Articles2Customer.TableName + " WHERE customerid = :aid")
                                        .SetParameter("aid", this.id)
                                        .ExecuteUpdate();

                    // Distinct drops duplicate article entries before the existence check.
                    var addonsList = this.charge_articles.Distinct().ToList();
                    if (addonsList.IsNotNOE())
                    {
                        var existingDbIds = Articles.ListExistById(dbScope, addonsList.Select(i => i.id).ToList());

                        foreach (var detTmp in addonsList.Where(i => !existingDbIds.Contains(i.id)))
                        {
                            var rr = detTmp.SaveSync(dbScope, sync);
                            if (rr.IsNotOk())
                            {
                                return rr;
                            }
                        }
                    }
                }
                else
                {
                    this.charge_articles = null;
                }
            }
            else
            {
                this.charge_articles = null;
            }
            // A company that does not exist locally is saved before the customer, and a failure
            // stops the sync.
            if (company.IsInit() && !Companies.IsExistById(dbScope, company.id))
            {
                var rr = company.SaveSync(dbScope, sync);
                if (rr.IsNotOk())
                {
                    return rr;
                }
            }
            if (vipcard.IsNotNOE() && !Customers.IsCardDataUnique(dbScope, vipcard, this.id))
            {
                if (sync.HasHigherPriority())
                {
                    // remote current-vipcard to null
                    dbScope.CreateSQLQuery("UPDATE " + TableName + " SET vipcard = null, " + SQL_ForVidAdd1ModifiedUTC(null) + " WHERE vipcard = :cvnr AND isdeleted = :del")
                                    .SetParameter("cvnr", this.vipcard)
                                    .SetParameter("del", false)
                                    .SetParameter("utc", dbScope.CreatedUTC)
                                    .ExecuteUpdate();
                }
                else
                {
                    // locally set vipcard to null
                    this.vipcard = null;
                }
            }
            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }

        public static List<Customers> ListEntitiesForSync(DbScope dbScope, Syncs.SyncRootType? rootType, Guid[] ids, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope, false);
            return dbScope.RunBody<List<Customers>>((dbs)  => {
                // ToList creates every future before any Value is read, so all lookups run in one
                // batch. Deleted rows are included, and null futures and null results are dropped.
                var ents = ids.Select(id => Customers.GetFutureIncDeleted(dbs, id, eagerProperties)).Where(f => f != null).ToList().Select(f => f.Value).Where(e => e != null).ToList();
                if (ents.IsNotNOE())
                {
                    // Gathers the distinct charge articles of every loaded customer and passes
                    // them to Articles.ListEntitiesForSync in the same scope, with Egr.All.
                    var eds = ents.Where(c => c.charge_articles.IsInitNotEmpty()).SelectMany(c => c.charge_articles).Distinct().ToList();
                    if (eds.IsNotNOE())
			        {
				        Articles.ListEntitiesForSync(dbs, rootType, eds.Select(a => a.id).ToArray(), Egr.All);
			        }
                }
                return ents;
            });
        }
        #endregion

        #region ShouldSerialize
        /// <summary>
        /// Newtonsoft.Json calls ShouldSerialize{PropertyName} methods, so each reference is left
        /// out when IsInit() is false.
        /// </summary>
        public virtual bool ShouldSerializecompany()
    	{
    		return this.company.IsInit();
    	}
		public virtual bool ShouldSerializeaddress()
    	{
    		return this.address.IsInit();
    	}
    	public virtual bool ShouldSerializeaddresses()
    	{
    		return this.addresses.IsInit();
    	}
        public virtual bool ShouldSerializecharge_articles()
        {
            return this.charge_articles.IsInit();
        }
        #endregion

        #region on serializing
        /// <summary>
        /// Applies the same tests by setting those members to null on the instance itself, so the
        /// entity is changed by being serialized.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializecompany()) company = null;            
            if (!ShouldSerializeaddress()) address = null;
            if (!ShouldSerializeaddresses()) addresses = null; 
            if (!ShouldSerializecharge_articles()) charge_articles = null; 
            base.OnSerializing();
        }
        #endregion
        #region searchOptions
        /// <summary>
        /// Filters customers in memory. searchAdvanced chooses the mode, and IsEmpty checks only
        /// the active mode's input.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public string simpleInput = null;
            public bool searchAdvanced = false;
            public Companies advCompany = null;

            public bool IsEmpty()
            {
                if (searchAdvanced)
                {
                    return IsAdvancedEmpty();
                }
                else
                {
                    return IsSimpleEmpty();
                }
            }
            private bool IsSimpleEmpty()
            {
                return string.IsNullOrEmpty(simpleInput);
            }
            private bool IsAdvancedEmpty()
            {
                return advCompany == null;
            }
            /// <summary>
            /// Any exception is logged and the customer is kept (true), so an error never hides a
            /// row. The per-mode filters below do the same.
            /// </summary>
            public bool DoFilter(Customers c)
            {
                try
                {
                    if (!searchAdvanced)
                    {
                        return DoSimpleFilter(c);
                    }
                    else
                    {
                        return DoAdvancedFilter(c);
                    }
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(SearchOptions), false, false);
                    return true;
                }
            }
            /// <summary>
            /// An empty input matches every customer. Otherwise, a match on any customer field or
            /// on any address field is enough.
            /// </summary>
            private bool DoSimpleFilter(Customers c)
            {
                try
                {
                    if (string.IsNullOrEmpty(simpleInput))
                    {
                        return true;
                    }
                    if (c.name.Like(simpleInput)
                        || c.descr.Like(simpleInput)
                        || (c.nr.HasValue && c.nr.Value.ToString().Like(simpleInput))
                        || (c.orginid.HasValue && c.orginid.Value.ToString().Like(simpleInput))
                        || c.vipcard.Like(simpleInput)
                        || c.nip.Like(simpleInput)
                        || DoFilterAddresses(c))
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(SearchOptions), false, false);
                    return true;
                }
            }
            private bool DoAdvancedFilter(Customers c)
            {
                try
                {
                    // With no advCompany, every customer passes. With one set, customers without a
                    // company, or with a different company id, are excluded.
                    if (advCompany != null && (c.company == null || c.company.id != advCompany.id))
                    {
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(SearchOptions), false, false);
                    return true;
                }
            }
            /// <summary>
            /// Searches every address, not just the primary one. Phone and zip fields use
            /// LikeDigits, and the other fields use Like. Returns false when addresses is not
            /// initialized.
            /// </summary>
            private bool DoFilterAddresses(Customers c)
            {
                try
                {
                    if (!c.addresses.IsInit())
                        return false;
                    foreach (var a in c.addresses)
                    {
                        if (a.tel.LikeDigits(simpleInput, true, true) 
                            || a.tel_clean.LikeDigits(simpleInput, true, true)
                            || a.telareacode.LikeDigits(simpleInput, true, true)
                            || a.extrainfo.Like(simpleInput)
                            || a.address1.Like(simpleInput)
                            || a.address2.Like(simpleInput)
                            || a.zip.LikeDigits(simpleInput, true, true)
                            || a.city.Like(simpleInput)
                            || a.state.Like(simpleInput)
                            || a.country.Like(simpleInput)
                            || a.email.Like(simpleInput)
                            || a.website.Like(simpleInput)
                            )
                        {
                            return true;
                        }
                    }

                    return false;
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(SearchOptions), false, false);
                    return true;
                }
            }


        }
        #endregion
    }
#pragma warning restore 1591
}
