/*
 * Defines the company entity, with static metadata that the static constructor also copies into
 * BaseEntity<Companies> so that base helpers see the same table, class and sync settings.
 * RefreshLastRemoteVid reads version timestamps for two table groups inside an inner scope and
 * merges them into LastRemoteVid. New instances start active and not deleted. Saving truncates
 * name and descr and rejects an empty name, and deleting first detaches customers that point to
 * the company.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using NHibernate.Criterion;
using System.Linq;
using StandardDataDb.Provider;
using StandardUtilities;
using StandardPure;

namespace StandardDataDb.Entities
{
    [KnownType (typeof (HashSet<Addresses>))]
    [KnownType (typeof (HashSet<Articles>))]
    public class Companies : BaseEntity <Companies> {
        /// <summary>
        /// These statics hide the base's same-named fields, so the static constructor must also
        /// assign the base copies.
        /// </summary>
        public static new string TableName;
        public static new string[] VidTableNames;
        public static new string ClassName;
        public static new DbFactory.EntityValueType EntityType;
        public static new bool SoftDelete;
        public static new bool DataSync;
        /// <summary>
        /// Version tables are split into a balance-only group (the payments table) and the rest,
        /// and each group caches its own last seen version.
        /// </summary>
        public static string[] VidTableNamesBalanceOnly;
        public static string[] VidTableNamesNoBalance;
        public static CacheVid LastRemoteVidNoBalance;
        public static CacheVid LastRemoteVidBalanceOnly;

        /* INIT STATICS
        ****************/
        static Companies () {            
            TableName = "companies";
            VidTableNames = new string [] {TableName};
            ClassName = "Companies";
            // Enum.Parse throws if the enum has no member named after ClassName, which would fail
            // type initialization.
            EntityType = (DbFactory.EntityValueType)Enum.Parse (typeof (DbFactory.EntityValueType), ClassName);
            SoftDelete = true;
            DataSync = true;

            VidTableNamesBalanceOnly = new string[] { RPayments.TableName }; 
            // Except removes the payments table from {"companies"}, so the no-balance group keeps
            // "companies" unless the two names are equal.
            VidTableNamesNoBalance = VidTableNames.Except (VidTableNamesBalanceOnly). ToArray();
            LastRemoteVidNoBalance = new CacheVid (-255, default (Guid));
            LastRemoteVidBalanceOnly = new CacheVid (-255, default (Guid));

            // This creates an instance during static init, so the instance constructor's defaults
            // apply to Ent.
            BaseEntity<Companies>.Ent = new Companies ();
            BaseEntity<Companies>.TableName = TableName;
            BaseEntity<Companies>.VidTableNames = VidTableNames;
            BaseEntity<Companies>.ClassName = ClassName;
            BaseEntity<Companies>.EntityType = EntityType;
            BaseEntity<Companies>.SoftDelete = SoftDelete;
            BaseEntity<Companies>.DataSync = DataSync;
        }
        public static CacheVid RefreshLastRemoteVid(DbScope dbScope)  {
            dbScope = new DbScope (dbScope, false);  // must be innerscope
            return dbScope.RunBody<CacheVid>(
                ( dbs) => {   
                var coId = DbVars.CurrentCfgId;
                // Both futures are requested before either Value is read, and a missing timestamp
                // is stored as 0 ticks.
                var futBasicTabs = DbFactory.GetTableVidFuture (dbs, VidTableNamesNoBalance);
                var futBalanceOnlyTabs = DbFactory.GetTableVidFuture (dbs, VidTableNamesBalanceOnly);
                LastRemoteVidNoBalance.Update(futBasicTabs.Value.HasValue? futBasicTabs.Value.Value.Ticks : 0, coId);
                LastRemoteVidBalanceOnly.Update(futBalanceOnlyTabs.Value.HasValue? futBalanceOnlyTabs.Value.Value.Ticks : 0, coId);
                // The overall version becomes the larger of the two group caches.
                return LastRemoteVid.UpdateMax (LastRemoteVidNoBalance, LastRemoteVidBalanceOnly);
            },
            typeof(Companies), false, false, null, ex => LastRemoteVid);
        }
        // First, cover all basic properties
        public virtual string descr { get; set; }
        public virtual decimal? creditmax { get; set; }
        public virtual decimal? creditmax_daily { get; set; }
        public virtual bool isactive { get; set; }

        public Companies () {
            this.isactive = true;
            this.isdeleted = false;
        }
        // Truncate descr, etc. of companies 
        public override void TruncateSaveOrUpdate ( string propertyName, object[] fields, int idx) {
            // Null values stay null through ?. and longer values are cut to 128 characters with a
            // "..." marker.
            if (propertyName == Companies.Properties.name) 
                fields [idx] = name?.Truncate (128, false, "...");
            else if (propertyName == Companies.Properties.descr) 
                fields [idx] = descr?.Truncate (128, false, "...");
            // The base runs for every property, including name and descr after they have been
            // replaced here.
            base.TruncateSaveOrUpdate (propertyName, fields, idx);
        }
        /**************
        TABLE METHODS
        ***********/
        public static IList <Companies> List (DbScope dbScope, params string[] eagerProperties) { 
            // Lists every company through ListWhere with name as the key selector and the given
            // eager properties.
            return ListWhere (dbScope, null, c => c.name, null, true, null, null, false, eagerProperties);
        }
        public class SearchOptions : BaseSearchOptions {
            public string simpleInput;
            public bool IsEmpty () {
                return string.IsNullOrEmpty (simpleInput);
            }
            /// <summary>
            /// An empty input accepts every company.
            /// </summary>
            public bool DoFilter ( Companies c) {
                try {
                    if (string.IsNullOrEmpty (simpleInput))
                        return true;
                    // A name match short-circuits, so descr is checked only when the name fails.
                    if (c.name.Like (simpleInput) || c.descr.Like (simpleInput))
                        return true;
                    return false;
                } catch (Exception ex) {
                    // Any exception is logged and the company is kept rather than hidden.
                    ex.Ex (typeof (SearchOptions), false, false);
                    return true;
                }
            }
        }
        public class Properties {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string creditmax = "creditmax";
            public const string creditmax_daily = "creditmax_daily";
            public const string isactive = "isactive";
        }
        
        /// <summary>
        /// A null propertyName checks the instance's own name, and otherwise the candidate value is
        /// checked, where a non-string candidate counts as empty.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue) {
            // Validate only if caller prepares validation for this prop (instance validation will use his own code)
            if ( propertyName == null || propertyName == Properties.name) 
                if (string.IsNullOrEmpty (formattedValue == null ? name : formattedValue as string))  // empty or null
                    return new DbRR (this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID, null);
            return base.ValidateSaveOrUpdate (dbScope, propertyName, formattedValue);
        }
        // detach customers from this company
        public override IList <NHibernate.IQuery> PreDeleteQueries (DbScope dbScope) {
            var res = new List <NHibernate.IQuery> ();
            // Customers keep existing but lose their companyid, and the utc parameter feeds the
            // version and modified columns from SQL_ForVidAdd1ModifiedUTC.
            res.Add (dbScope.CreateSQLQuery ("update " + Customers.TableName + " set "
                + "companyid = :pnew, " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC (null)
                +" where companyid = :pold", null)
                .SetParameter ("pnew", (Guid?) null)
                .SetParameter ("pold", this.id)
                .SetParameter ("utc", dbScope.CreatedUTC));
            return res;
        }
    }
}
