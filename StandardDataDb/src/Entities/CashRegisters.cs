/*
 * Persists cash registers (POS, kitchen display or service app) through NHibernate and adds the
 * queries, delete rules and startup registration built around them. The static constructor copies
 * table, class and soft-delete settings into the generic base so that base helpers work for this
 * type. List, List4Api and GetByNrPOSorKDS pass lambda filters to base query helpers, while
 * ListIsInByNr and ListExistByNr build QueryOver calls inside a new DbScope. Startup finds or
 * creates the register for this machine in a transactional body, refreshes its host data and saves
 * it, and sets DbVars.cashregister only on success. The license is kept as an AppSetts entry named
 * "license" in appsetts, and the license properties read it through License_Base64.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Linq;

using NHibernate;

using StandardPure;
using StandardUtilities;
using Newtonsoft.Json;

using System.Text.Json.Serialization;
using StandardDataDb.Provider;
using System.Data;
using JsonIgnoreAttribute = Newtonsoft.Json.JsonIgnoreAttribute;

namespace StandardDataDb.Entities
{
	/// <summary>
	/// appsetts is declared as ISet, so the concrete HashSet&lt;AppSetts&gt; is declared here as a
	/// known type for data-contract serialization.
	/// </summary>
	[KnownType(typeof(HashSet<AppSetts>))]
	public class CashRegisters:BaseEntity<CashRegisters>
	{
        /// <summary>
        /// Fixed id of the single service-app register, assigned when Startup creates it and used
        /// to look it up again.
        /// </summary>
        public static Guid ServiceId = new Guid("17CA5564-5618-42F6-8772-2A00B5DBAF60");
        // Old---------------------------------
        public static string TableName = "cash_registers";
        public static string[] VidTableNames = new string[] { TableName, RevCenters.TableName };
        public static string ClassName = "CashRegisters";

		public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.CashRegisters;

		public static bool SoftDelete = true;// whole program caches the current cash register (also its id),
										// so we better use isDeleted for cash registers
		// Old---------------------------------

		static CashRegisters()
		{
			// Static fields of a generic base are separate for each closed type, so
			// BaseEntity<CashRegisters> must receive its own metadata here; this runs before the
			// first instance is built or a static member is used.
			BaseEntity<CashRegisters>.Ent = new CashRegisters();
			BaseEntity<CashRegisters>.TableName = CashRegisters.TableName;
			BaseEntity<CashRegisters>.VidTableNames = CashRegisters.VidTableNames;
			BaseEntity<CashRegisters>.ClassName = CashRegisters.ClassName;
			BaseEntity<CashRegisters>.EntityType = CashRegisters.EntityType;
			BaseEntity<CashRegisters>.SoftDelete = CashRegisters.SoftDelete;
		}

		/// <summary>
		/// New registers start as active, not deleted, POS type, with an empty settings set that
		/// the License_Base64 setter can add to.
		/// </summary>
		public CashRegisters()
			: base()
		{
			typeEnum = CashRegisterType.POS;
			isactive = true;
			isdeleted = false;			

            appsetts = new HashSet<AppSetts>();
		}

		/// <summary>
		/// Chains to the default constructor so all defaults are in place before nr is set.
		/// </summary>
		public CashRegisters(int nr)
			: this()
		{
			this.nr = nr;
		}

		/// <summary>
		/// Property-name constants, compared with NHibernate property names in TruncateSaveOrUpdate
		/// and EagerLoad.
		/// </summary>
		public class Properties
		{
            public const string id = "id";
			public const string nr = "nr";
			public const string type = "type";
			public const string descr = "descr";
			public const string kitchenname = "kitchenname";
			public const string receiptname = "receiptname";
			public const string hostname = "hostname";
			public const string hostip = "hostip";
			public const string appver = "appver";
			public const string lastlogin = "lastlogin";
			public const string revcenterid = "revcenterid";
            public const string apiservicehttpport = "apiservicehttpport";
            public const string apiposhttpport = "apiposhttpport";
            public const string created = "created";
            public const string isactive = "isactive";
            public const string isdeleted = "isdeleted";
            public const string revcenter = "revcenter";
            public const string appsetts = "appsetts";
		}

		/// <summary>
		/// The display name is just the number, e.g. nr 3 gives "3".
		/// </summary>
		public override string name { get { return nr.ToString(); } }

		#region members properties
		public virtual int nr { get; set; }
		/// <summary>
		/// Holds the CashRegisterType as an int; typeEnum is the typed view of the same value.
		/// </summary>
		public virtual int type { get; set; }

		public virtual string descr { get; set; }
		public virtual string kitchenname { get; set; }
		public virtual string receiptname { get; set; }
		public virtual string hostname { get; set; }
		public virtual string hostip { get; set; }

		public virtual string appver { get; set; } // latest app version               

		public virtual DateTime? lastlogin { get; set; }

        public virtual int? apiservicehttpport { get; set; }
        public virtual int? apiposhttpport { get; set; }

        public virtual Boolean isactive { get; set; }

        // - many-to-one
        public virtual RevCenters revcenter { get; set; }

		// - 1:0/1-to-m
        // lists properties
        public virtual ISet<AppSetts> appsetts { get; set; }

		#region Dyn Properties	
		/// <summary>
		/// The numeric values are what is stored in type; a stored number outside this list still
		/// casts, but no Is*Type check matches it.
		/// </summary>
		public enum CashRegisterType
		{
			POS = 0,
			KDS = 10,
			Service = 255,
		}

		[JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
		public virtual CashRegisterType typeEnum { get { return (CashRegisterType)type; } set { type = (int)value; } }

		[JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
		public virtual String TypeDisplay { get { return typeEnum.ToString().SpaceULcase(); } }

		[JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
		public virtual String NrAndHostNameDisplay { get { return String.Format("{0} ({1})", nr, hostname); } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsPOSType { get { return (typeEnum == CashRegisterType.POS); } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsKDSType { get { return (typeEnum == CashRegisterType.KDS); } }
		
		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsServiceType { get { return (typeEnum == CashRegisterType.Service); } }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual bool IsPOSorKDSType { get { return IsPOSType || IsKDSType; } }

		#region many-to-one derived union

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? RevCenterId { get { return EntityHelper.GetIdNullable(revcenter); } }
		
		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual string RevCenterName { get { return EntityHelper.GetNameInit(revcenter); } }
        #endregion

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? lastloginLocal { get { return DateHelper.ToLocalTime(lastlogin); } }

		// -------------
		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual string License_Base64 
        {
            get 
            {
                // Returns null when EntityHelper.IsInit rejects the set; otherwise the first
                // setting named "license" supplies valuestr, or null if none exists.
                if (!EntityHelper.IsInit(appsetts))
                    return null;

                return appsetts.FirstOrDefault(a => a.name == "license")?.valuestr;
            } 
            set 
            { 
                try
                {
					// Builds the set when needed, adds a "license" AppSetts linked to this
					// register if missing, then writes the value; exceptions are traced and
					// swallowed, so a failed write does not throw to the caller.
					if (!EntityHelper.IsInit(appsetts))
                        appsetts = new HashSet<AppSetts>();

                    AppSetts setLa = appsetts.FirstOrDefault(a => a.name == "license");

                    if (setLa == null)
                    {
						setLa = new AppSetts("license", this);

                        appsetts.Add(setLa);
                    }

                    setLa.valuestr = value;
                }
                catch(Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(CashRegisters), false, false);
                }                
            } 
        }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual bool LicenseValid
        {
            get
            {
                // Checks the stored license against the environment's company name and tax id, the
                // current clock, this register's nr and the supported version; a null
                // License_Base64 is passed on as is.
                return LicenseHelper.VerifyLicense(License_Base64, true,
                    Env.E.CompanyName, Env.E.CompanyTaxID, ClockHelper.Clock, nr, AppSetts.LicensePOS_SupportedVersion).IsOk();
            }
        }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual DateTime? LicenseExpireDate
        {
            get
            {
                // A null result from ExtractFields yields a null date.
                return LicenseHelper.ExtractFields(License_Base64)?.Expire;
            }
        }

		[JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
        public virtual string LicenseCompanyInfo
        {
            get
            {
                var l = LicenseHelper.ExtractFields(License_Base64);

                if (l == null)
                    return null;

                // For example, company name "X" with VAT number "1" gives "X (VAT #1)".
                return l.CompanyName + " (VAT #" + l.CompanyVatNo + ")";
            }
        }
        #endregion
		#endregion		

		/// <summary>
		/// Called by the interceptor for each string property on insert and flush; it writes the
		/// shortened value into the state array at idx, not into the entity's property. Text
		/// columns are cut to 128 characters and appver to 32, then passed through TrimEmpty2Null;
		/// the base is called for every property afterwards.
		/// </summary>
		public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
		{
			if (propertyName == Properties.descr)
                fields[idx] = descr?.Truncate(128).TrimEmpty2Null();

            else if (propertyName == Properties.kitchenname)
                fields[idx] = kitchenname?.Truncate(128).TrimEmpty2Null();

            else if (propertyName == Properties.receiptname)
                fields[idx] = receiptname?.Truncate(128).TrimEmpty2Null();

            else if (propertyName == Properties.hostname)
                fields[idx] = hostname?.Truncate(128).TrimEmpty2Null();

            else if (propertyName == Properties.hostip)
				fields[idx] = hostip?.Truncate(128).TrimEmpty2Null();

			else if(propertyName == Properties.appver)
				fields[idx] = appver?.Truncate(32).TrimEmpty2Null();

			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

		/// <summary>
		/// by default none is eagerloaded
		/// </summary>
		/// <param name="cri"></param>
		/// <param name="isTransformToRoot"></param>
		/// <param name="eagerProperties"></param>
		/// <returns></returns>
		public override bool EagerLoad(IQueryOver<CashRegisters, CashRegisters> cri, bool isTransformToRoot, params string[] eagerProperties)
		{
			#region OneToMany
			// A one-to-many join repeats the root row for each child, so isTransformToRoot is set
			// before the join. The join is left and limited to settings named "license", so
			// registers without one still come back.
			if (Egr.IsEagerProperty(eagerProperties, "*",
				Properties.appsetts))
			{
				isTransformToRoot = true;

				AppSetts As_ap = null;
				cri.Left.JoinQueryOver<AppSetts>(
					c => c.appsetts, () => As_ap,
					a => a.name == "license");
            }
			#endregion

			#region many-to-one
			// revcenter is fetched in the same query rather than loaded later.
			if (Egr.IsEagerProperty(eagerProperties, "@",
				Properties.revcenter))
                cri.Fetch(SelectMode.Fetch, c => c.revcenter);

            #endregion

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
		}

		// params of a temporary class can be used in LINQ expressions
		private sealed class li
		{
			public bool? isActive;
			public CashRegisterType? crType;
			public CashRegisterType? exceptCrType;
		}

		public static IList<CashRegisters> List(DbScope dbScope, bool? isActive = null
            , CashRegisterType? crType = null
            , CashRegisterType? exceptCrType = null, params string[] eagerProperties)
		{
            // Each filter is null when its parameter is unset; e.g. isActive true and exceptCrType
            // Service give two filters, isactive == true and type != 255, with results ordered by
            // nr.
            li qli = new li
            {
                isActive = isActive,
                crType = crType,
                exceptCrType = exceptCrType
            };

            return ListWhereX(dbScope,
                    false,
                    null,
                    new List<Expression<Func<CashRegisters, bool>>>(){
                        qli.isActive.HasValue ? c => c.isactive == qli.isActive.Value : (Expression<Func<CashRegisters, bool>>)null,
                        !qli.crType.HasValue ? null : (Expression<Func<CashRegisters, bool>>)(c => c.type == (int)qli.crType),
                        !qli.exceptCrType.HasValue ? null : (Expression<Func<CashRegisters, bool>>)(c => c.type != (int)qli.exceptCrType)
                    },
                    c => c.nr,
                    null,
                    true,
                    null,
                    null,
                    null,
                    false,
                    eagerProperties);
		}

        public static IList<CashRegisters> List4Api(DbScope dbScope, CashRegisterType crType, params string[] eagerProperties)
        {
            // Startup writes hostname, so rows whose hostname was never written are left out; only
            // active registers of the given type are listed, ordered by nr.
            return ListWhere(dbScope
                ,c => c.isactive && c.type == (int)crType && c.hostname != null
                , c => c.nr, null, true, null, null, false, eagerProperties);
        }

        public static IList<CashRegisters> ListIsInByNr(DbScope dbScope, IEnumerable<int> nrs, bool includeDeleted = false, params string[] eagerProperties)
        {
            // Returns null, not an empty list, when nrs.IsNOE() holds.
            if (nrs.IsNOE())
                return null;

            dbScope = new DbScope(dbScope);

            return dbScope.RunBody(dbs =>
                EntityHelper.EagerLoad(dbs.QueryOver<CashRegisters>(null, includeDeleted).WhereRestrictionOn(c => c.nr).IsIn(nrs.GroupBy(nr => nr).Select(x => x.First()).ToList()), eagerProperties).List()
                , typeof(CashRegisters));
        }

        /// <summary>
        /// Same lookup as ListIsInByNr but returns only the ids of matching registers.
        /// </summary>
        public static IList<Guid> ListExistByNr(DbScope dbScope, IEnumerable<int> nrs, bool includeDeleted = false)
		{
			if (nrs.IsNOE())
				return null;

			dbScope = new DbScope(dbScope);

			return dbScope.RunBody(dbs =>
				dbs.QueryOver<CashRegisters>(null, includeDeleted).WhereRestrictionOn(c => c.nr).IsIn(nrs.GroupBy(nr => nr).Select(x => x.First()).ToList()).Select(c=>c.id)
                .List<Guid>()
				, typeof(CashRegisters));
		}

		/// <summary>
		/// The register whose nr equals DbVars.CRNR cannot be deleted; it gets an ERROR_INVALID
		/// result and the base checks are skipped.
		/// </summary>
		public override DbRR ValidateDelete(DbScope dbScope)
		{
			// Cannot delete if is the current CR
			if (DbVars.CRNR == nr)
				return new DbRR(this, "Cannot remove current POS", DbRR.DbResult.ERROR_INVALID);

			return base.ValidateDelete(dbScope);
		}

		/// <summary>
		/// Returns HQL deletes for device configs, device-group links, app settings and counters
		/// that reference this register; the caller decides when to run them.
		/// </summary>
		public override IList<IQuery> PostDeleteQueries(DbScope dbScope)
		{
            var qs = new List<IQuery>(4);

            qs.Add(dbScope.CreateQuery($"delete from {DevConfs.ClassName} m where m.cashregister = :pold")
                .SetParameter("pold", this));
            qs.Add(dbScope.CreateQuery($"delete from {DevConf2DevGroups.ClassName} m where m.cashregister = :pold")
                .SetParameter("pold", this));
            qs.Add(dbScope.CreateQuery($"delete from {AppSetts.ClassName} m where m.cashregister = :pold")
                .SetParameter("pold", this));
            qs.Add(dbScope.CreateQuery($"delete from {Counters.ClassName} m where m.cashregister = :pold")
                .SetParameter("pold", this));

            return qs;
		}

        public override void PreSaveOrUpdateActions(DbScope dbScope)
        {
            if (DbVars.CRNR == nr)
                isdeleted = false; // we want to enforce isdeleted for current POS to be false to prevent POS not starting.

            base.PreSaveOrUpdateActions(dbScope);
        }

		#region GET
		/// <summary>
		/// Only POS and KDS rows match, so a Service register with the same nr is ignored.
		/// </summary>
		public static CashRegisters GetByNrPOSorKDS(DbScope dbScope, int nr, params string[] eagerProperties)
		{
			return GetOneWhere(dbScope, c =>
				c.nr == nr && (c.type == (int)CashRegisterType.POS || c.type == (int)CashRegisterType.KDS),
				null,
				true,
				null,
				true,
				false,
				eagerProperties);
		}
		#endregion

		/// <summary>
		/// The service app looks up the fixed service id including deleted rows, and other apps
		/// look up a POS or KDS register by number. previousCr receives a copy of the row as it was
		/// loaded, or null when a new one was made. Because prev is assigned inside the body,
		/// previousCr can be set even when the method returns false.
		/// </summary>
		public static bool Startup(DbScope dbScope, int crNr, bool isServiceApp, out CashRegisters previousCr)
		{
            dbScope = new DbScope(dbScope);

            CashRegisters prev = null;
            CashRegisters crResult = null;

            bool retVal = dbScope.RunBodyTransaction(dbs =>
                {
                    // get the POS object
                    var crDb = isServiceApp ? GetIncDeleted(dbs, ServiceId) : GetByNrPOSorKDS(dbs, crNr);

                    // if no POS like this exists in the db, create one.
                    if (crDb == null)
                    {
                        crDb = new CashRegisters(crNr);

                        if (isServiceApp)
                        {
                            crDb.id = ServiceId;
                            crDb.typeEnum = CashRegisterType.Service;
                            crDb.descr = "Service App";
                            // The service row is saved as deleted, which is why the lookup above
                            // uses GetIncDeleted for the service id.
                            crDb.isdeleted = true;
                            crDb.Save(dbs, false, ServiceId);                            
                        }
                    }
                    else
                    {
                        // The copy is taken before the host fields below are overwritten, so the
                        // caller can compare old and new values.
                        prev = crDb.ShallowCopy();
                    }

                    // Update the object with little invariant info

                    crDb.hostname = IpHelper.GetHostName();
                    crDb.hostip = IpHelper.GetLocalIPsAsString();
                    crDb.appver = VersionHelper.AppVersionString;
                    crDb.apiservicehttpport = AppSetts.ApiServiceHttpPort;
                    crDb.apiposhttpport = AppSetts.ApiPosHttpPort;
                    // nr is always reset to crNr, including for the service row found by id.
                    crDb.nr = crNr;
                    // Save the POS object to DB , should even save if isDeleted... for license check
                    crDb.SaveOrUpdate(dbs, false);

                    crResult = crDb;

                    return true; // function return, no SaveOrUpdate necessary below
                }, typeof(CashRegisters), false, null,
                ex =>
                {
                    // Any exception in the body turns into a false result, and DbVars.cashregister
                    // is left unchanged.
                    return false;
                }
            );

            previousCr = prev;

            // only set if the whole operation above is atomic
            if (retVal)
                DbVars.cashregister = crResult;

			return retVal;
		}
		
		// ser/deser extra versions -----------

        public virtual Boolean ShouldSerializerevcenter() { return EntityHelper.IsInit(revcenter); }
        /// <summary>
        /// Newtonsoft calls ShouldSerialize methods by name; OnSerializing goes further and sets
        /// revcenter or appsetts to null on the entity itself when these checks fail.
        /// </summary>
        public virtual Boolean ShouldSerializeappsetts() { return EntityHelper.IsInitNotEmpty(appsetts); }
		public override void OnSerializing()
        {
            if (!ShouldSerializerevcenter()) revcenter = null;
            if (!ShouldSerializeappsetts()) appsetts = null;
            
			base.OnSerializing();
		}

        // search ----

        public class SearchOptions : BaseSearchOptions
        {
            #region props  

            /// <summary>
            /// A null or empty list means no type filter.
            /// </summary>
            public List<CashRegisterType> typesList;
            #endregion

            #region overrides
            public bool IsEmpty()
            {
                return typesList.IsNOE();
            }

            /// <summary>
            /// Every register passes when typesList is null or empty; an exception is traced and
            /// also counts as a pass.
            /// </summary>
            public bool DoFilter(CashRegisters c)
            {
                try
                {         

                    if (typesList.IsNOE() || typesList.Contains(c.typeEnum))
                        return true;

                    return false;
                }
                catch (Exception ex)
                {
                    TraceHelper.Ex(ex, typeof(SearchOptions), false, false);

                    return true;
                }
            }
            #endregion
        }
    }
}
