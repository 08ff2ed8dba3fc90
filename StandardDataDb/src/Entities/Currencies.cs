/*
 * Defines a soft-deleted, data-synced currency entity stored through the BaseEntity<Currencies>
 * machinery, with a static in-memory list of all currencies. The static constructor copies the
 * table settings into the generic base. ReloadCache loads a staging list from the database when
 * the remote version marker changes, then swaps it into CachedList, which Default, DefaultSymbol
 * and DefaultCode read. Save hooks truncate string columns, pin the default currency's rate and
 * flags, and validate required fields. Deleting a currency first moves its payments to the default
 * currency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using StandardUtilities;
using Newtonsoft.Json;
using System.Text.Json.Serialization;
using NHibernate;
using System.Globalization;
using StandardPure;

namespace StandardDataDb.Entities
{
    public class Currencies : BaseEntity<Currencies>
    {
        //TABLE SETTINGS
        public static String TableName = "currencies";
        public static String[] VidTableNames = new String[] { TableName };
        public static String ClassName = "Currencies";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Currencies;
        public static bool SoftDelete = true;
        public static bool DataSync = true;
        //END TABLE SETTINGS

        static Currencies()
        {
            // Static fields of a generic class exist once per closed type, so these assignments
            // configure only BaseEntity<Currencies> and not other entities.
            BaseEntity<Currencies>.Ent = new Currencies();
            BaseEntity<Currencies>.TableName = TableName;
            BaseEntity<Currencies>.VidTableNames = VidTableNames;
            BaseEntity<Currencies>.ClassName = ClassName;
            BaseEntity<Currencies>.EntityType = EntityType;
            BaseEntity<Currencies>.SoftDelete = SoftDelete;
            BaseEntity<Currencies>.DataSync = DataSync;
        }

        public class Properties
        {
            public const String id = "id";
            public const String code = "code";
            public const String name = "name";
            public const String symbol = "symbol";
            public const String rate = "rate";
            public const String unit = "unit";
            public const String fraction = "fraction";
            public const String isprintextra = "isprintextra";
            public const String isdeleted = "isdeleted";
        }

        public class ExtProperties
        {
            public const String NameWithSymbol = "NameWithSymbol";
        }

        public Currencies()
        {
            // A new record starts with rate 1, so it passes the rate checks in
            // ValidateSaveOrUpdate.
            rate = 1;
            isprintextra = false;
            isdeleted = false;
        }

        public virtual String code { get; set; }
        public virtual String symbol { get; set; }
        public virtual Decimal rate { get; set; }
        public virtual String unit { get; set; }
        public virtual String fraction { get; set; }
        public virtual bool isprintextra { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual String NameWithSymbol { get { return name + " " + code + " (" + symbol + ")"; } }
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsDefault { get { return id == DefaultId; } }

        /// <summary>
        /// The record with this id is the default currency: it cannot be deleted, and its rate and
        /// flags are forced on every save.
        /// </summary>
        public static Guid DefaultId = new Guid("1615B3AD-CCB7-43EF-B5AC-99892AAF77C6");
        public static ObservableRangeCollection<Currencies> CachedList = new ObservableRangeCollection<Currencies>();
        public static CacheVid CachedListVid = new CacheVid(-65535);
        private static IList<Currencies> PreCachedList = null;
        public static CacheVid PreCachedListVid = new CacheVid(-65535);
        /// <summary>
        /// Works in two phases. With a null remoteVid it fetches the latest marker and always
        /// reloads; otherwise it reloads only when the staged marker differs. With applyPreCache
        /// false the list is only staged, and a later call applies it. On any exception it logs and
        /// returns false, leaving CachedList as it was.
        /// </summary>
        public static bool ReloadCache(DbScope dbScope, CacheVid remoteVid, bool applyPreCache = true)
        {
            try
            {
                bool noRemoteVidPassed = remoteVid == null;
                if (remoteVid == null)
                    remoteVid = RefreshLastRemoteVid(dbScope);
                if (noRemoteVidPassed || PreCachedListVid.NotEq(remoteVid))
                {
                    PreCachedList = Currencies.List(dbScope);
                    PreCachedListVid.Update(remoteVid);
                }
                if (applyPreCache && PreCachedList != null && PreCachedListVid.NotEq(CachedListVid))
                {
                    CachedList.ResetRange(PreCachedList);
                    CachedListVid.Update(remoteVid);
                    // With the staging list cleared, a later call with an unchanged marker neither
                    // reloads nor reapplies, because PreCachedList is null.
                    PreCachedList = null;
                    PreCachedListVid.Update(remoteVid);
                }
                return true;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(Currencies));
            }
            return false;
        }

        /// <summary>
        /// This stays null until ReloadCache has applied a list that contains DefaultId.
        /// </summary>
        public static Currencies Default { get { return CachedList?.FirstOrDefault(c => c.IsDefault); } }
        /// <summary>
        /// If no default is cached, the current culture's currency symbol is used instead.
        /// </summary>
        public static String DefaultSymbol { get { return (Default == null) ? CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol : Default.symbol; } }
        public static String DefaultCode { get { return Default?.code; } }

        public override void TruncateSaveOrUpdate(String propertyName, object[] fields, int idx)
        {
            // Each string column is cut to its length limit, for example code to 16 characters and
            // name to 128. The base call then runs for every property.
            if (propertyName == Properties.code)
                fields[idx] = code?.Truncate(16);
            else if (propertyName == Properties.name)
                fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.symbol)
                fields[idx] = symbol?.Truncate(32);
            else if (propertyName == Properties.unit)
                fields[idx] = unit?.Truncate(32);
            else if (propertyName == Properties.fraction)
                fields[idx] = fraction?.Truncate(32);
            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            // The default currency is always saved with rate 1, isprintextra true and isdeleted
            // false, whatever the caller set.
            if (IsDefault)
            {
                rate = 1;
                isprintextra = true;
                isdeleted = false;
            }
            // Negative rates pass validation and are reset here, so a rate of -2 is saved as 1.
            if (rate <= 0)
                rate = 1;
            base.PreSaveOrUpdateActions(dbScope);
        }

        public override IList<IQuery> PreDeleteQueries(DbScope dbScope)
        {
            var queries = new List<IQuery>();
            // Repoints every payment that uses this currency to DefaultId before the delete. The
            // utc parameter is bound for the version and modified-time fragment returned by
            // SQL_ForVidAdd1ModifiedUTC.
            queries.Add(dbScope.CreateSQLQuery("update " + Payments.TableName + " set " +
                "currencyid = :cnew, " + SQL_ForVidAdd1ModifiedUTC() + " where currencyid = :cold")
                .SetParameter("cnew", DefaultId).SetParameter("cold", id).SetParameter("utc", dbScope.CreatedUTC));
            return queries;
        }

        public override DbRR ValidateDelete(DbScope dbScope)
        {
            if (IsDefault)
                return new DbRR(this, "Cannot remove default currency", DbRR.DbResult.ERROR_INVALID);
            return base.ValidateDelete(dbScope);
        }

        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            // A null propertyName validates the whole entity, checking name, code, unit, fraction
            // and rate in that order and returning the first failure. When formattedValue is null,
            // the current property value is checked. Otherwise the incoming value is checked, and
            // a value that is not a string becomes null and fails.
            if (propertyName == null || propertyName == Properties.name)
            {
                if (String.IsNullOrEmpty((formattedValue == null) ? name : formattedValue as String))
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }
            if (propertyName == null || propertyName == Properties.code)
            {
                if (String.IsNullOrEmpty((formattedValue == null) ? code : formattedValue as String))
                    return new DbRR(this, "Code cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }
            if (propertyName == null || propertyName == Properties.unit)
            {
                if (String.IsNullOrEmpty((formattedValue == null) ? unit : formattedValue as String))
                    return new DbRR(this, "Unit cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }
            if (propertyName == null || propertyName == Properties.fraction)
            {
                if (String.IsNullOrEmpty((formattedValue == null) ? fraction : formattedValue as String))
                    return new DbRR(this, "Fraction cannot be empty!", DbRR.DbResult.ERROR_INVALID);
            }
            if (propertyName == null || propertyName == Properties.rate)
            {
                // rv is null when the incoming value cannot be converted to a decimal. Only zero
                // is rejected here; negatives are corrected later by PreSaveOrUpdateActions.
                var rv = (formattedValue == null) ? (decimal?)rate : ObjHelper.Object2Decimal(formattedValue, false);
                if (rv == null)
                    return new DbRR(this, "Rate must be set!", DbRR.DbResult.ERROR_INVALID);
                if (rv == 0)
                    return new DbRR(this, "Rate cannot be zero!", DbRR.DbResult.ERROR_INVALID);
            }
            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        public static IList<Currencies> List(DbScope dbScope)
        {
            // Loads all currencies with no filter, ordered by name.
            return ListWhere(dbScope, null, c => c.name);
        }
    }
}
