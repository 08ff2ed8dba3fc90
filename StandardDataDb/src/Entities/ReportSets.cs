/*
 * Defines the report-set entity stored in the reportsets table. The static constructor copies its
 * table, class and entity-type metadata and a prototype instance into the BaseEntity<ReportSets>
 * statics, and the instance constructors set the defaults. List loads every set ordered by
 * displayweight, can split eager fetching across batched future queries, and then fills in report
 * filter values. The save hooks truncate long text and reject an empty name. The serialization
 * hook nulls out an unloaded security profile and an empty report collection.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using StandardPure;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Criterion;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;
using NHibernate.Cache;
using NHibernate.Transform;
using Microsoft.Data.SqlClient;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;


namespace StandardDataDb.Entities
{
	/// <summary>
	/// The runtime type behind the ISet reports property is HashSet&lt;Reports&gt;, so it is
	/// declared as a known type for contract-based serialization.
	/// </summary>
	[System.Runtime.Serialization.KnownType(typeof(HashSet<Reports>))]
	public class ReportSets : BaseEntity<ReportSets>
	{
		public class Properties
		{
		    public const string id = "id"; 
		    public const string name = "name"; 
		    public const string descr = "descr"; 
		    public const string notify_email = "notify_email"; 
		    public const string isnotify_email = "isnotify_email"; 
		    public const string isnotify_or = "isnotify_or"; 
		    public const string runat_eod = "runat_eod"; 
		    public const string runat_cashup = "runat_cashup"; 
		    public const string runat_clockout = "runat_clockout"; 
		    public const string run_visible = "run_visible"; 
		    public const string iseditmodeonly = "iseditmodeonly"; 
		    public const string displayweight = "displayweight"; 
		    public const string isactive = "isactive"; 
		    public const string secprofile = "secprofile"; 
		    public const string reports = "reports"; 
		}

		public static string TableName;
		public static string[] VidTableNames;
		public static string ClassName;
		public static DbFactory.EntityValueType EntityType;

		/// <summary>
		/// Only run_visible and isactive start as true. reports starts as an empty HashSet, so
		/// callers can add reports without a null check.
		/// </summary>
		public ReportSets()
		{
			this.isnotify_email = false;
			this.isnotify_or = false;
			this.runat_eod = false;
			this.runat_cashup = false;
			this.runat_clockout = false;
			this.run_visible = true;
			this.iseditmodeonly = false;
			this.isactive = true;
			this.reports = new HashSet<Reports>();
		}

		/// <summary>
		/// With setMaxDisplayWeight the new set sorts last: if GetMaxDisplayweight returns 5,
		/// displayweight becomes 6.
		/// </summary>
		public ReportSets(DbScope dbScope, bool setMaxDisplayWeight):this()
		{
			if (setMaxDisplayWeight)
			{
				this.displayweight = GetMaxDisplayweight(dbScope, false) + 1;
			}
		}

		/// <summary>
		/// Static fields of a generic base are separate for each closed type, so these assignments
		/// affect only BaseEntity&lt;ReportSets&gt;. Creating Ent here runs the parameterless
		/// constructor above.
		/// </summary>
		static ReportSets()
		{
			ReportSets.TableName = "reportsets";
			ReportSets.VidTableNames = new string[] { ReportSets.TableName };
			ReportSets.ClassName = "ReportSets"; 
			ReportSets.EntityType = DbFactory.EntityValueType.ReportSets; 
			BaseEntity<ReportSets>.Ent = new ReportSets();
			BaseEntity<ReportSets>.TableName = ReportSets.TableName; 
			BaseEntity<ReportSets>.VidTableNames = ReportSets.VidTableNames; 
			BaseEntity<ReportSets>.ClassName = ReportSets.ClassName; 
			BaseEntity<ReportSets>.EntityType = ReportSets.EntityType; 
		}

		// Props >>
		public virtual string descr { get; set; }
		public virtual string notify_email { get; set; }
		public virtual bool isnotify_email { get; set; }
		public virtual bool isnotify_or { get; set; }
		public virtual bool runat_eod { get; set; }
		public virtual bool runat_cashup { get; set; }
		public virtual bool runat_clockout { get; set; }
		public virtual bool run_visible { get; set; }
		public virtual bool iseditmodeonly { get; set; }
		/// <summary>
		/// The new modifier hides the base isactive, so code that holds the entity as
		/// BaseEntity&lt;ReportSets&gt; reads the base member instead.
		/// </summary>
		public new virtual bool isactive { get; set; }
		public virtual SecProfiles secprofile { get; set; }
		public virtual ISet<Reports> reports { get; set; }
		// Props <<

		// CustProps >>
		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual Guid? SecProfileId
		{
		    get { return secprofile.GetId(); }
		}

		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual string SecProfileName
		{
		    get { return secprofile.GetNameInit(); }
		}

		[Newtonsoft.Json.JsonIgnore]
		[System.Text.Json.Serialization.JsonIgnore]
		public virtual int SecProfileLevel
		{
		    // Yields 0 when no security profile is initialised; otherwise it yields the profile's
		    // displayweight.
		    get { return secprofile.IsInit() ? secprofile.displayweight : 0; }
		}
		// CustProps <<
		
		public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
		{
			// A null name or descr stays null through the ?. operator. Any other property goes
			// straight to the base, and the base call runs in every case.
			if (propertyName == "name")
				fields[idx] = this.name?.Truncate(128, false, "...");
			else if (propertyName == "descr")
				fields[idx] = this.descr?.Truncate(128, false, "...");
			base.TruncateSaveOrUpdate(propertyName, fields, idx);
		}

		public override bool EagerLoad(IQueryOver<ReportSets, ReportSets> cri, bool isTransformToRoot, params string[] eagerProperties)
		{
		    // Only the "*" request adds these joins. isTransformToRoot is forced to true before
		    // the base call because joining the reports collection returns one row per report
		    // rather than per set.
		    if(Egr.IsEagerProperty(eagerProperties, "*", null))
		    {
		        isTransformToRoot = true;
		        cri = cri
		          .Fetch(SelectMode.Fetch, t => t.reports)
		          .Fetch(SelectMode.Fetch, t => t.reports.First().secprofile)
		          .Fetch(SelectMode.Fetch, t => t.reports.First().reportfilters)
		          .Fetch(SelectMode.Fetch, t => t.reports.First().appsetts)
		          .Fetch(SelectMode.Fetch, t => t.secprofile);
		    }

			return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
		}


		public static IList<ReportSets> List(DbScope dbScope, bool loadFixedReportFilters = true, params string[] eagerProperties)
		{
			List<ReportSets> results = new DbScope(dbScope).RunBody<List<ReportSets>>((dbs) =>
		    {
		        var q = dbs.QueryOver<ReportSets>();

		        //Report filters should be loaded in a separate query due to a lot of results.
		        //Report filters eager loading is implemented manually below for better performance.
		        if(Egr.IsEagerProperty(eagerProperties, "*", null))
		        {
		            // Fetching reportfilters and appsetts in one query would multiply their rows
		            // together. Each clone instead fetches one collection as a future, and
		            // NHibernate sends the futures in the same batch as the main query. The
		            // session's identity map then attaches those collections to the same entities.
		            q.Clone()
		              .Fetch(SelectMode.Fetch, t => t.reports)
		              .Fetch(SelectMode.Fetch, t => t.reports.First().reportfilters)
		              .TransformUsing(Transformers.DistinctRootEntity)
		              .Future();
		            q.Clone()
		              .Fetch(SelectMode.Fetch, t => t.reports)
		              .Fetch(SelectMode.Fetch, t => t.reports.First().appsetts)
		              .TransformUsing(Transformers.DistinctRootEntity)
		              .Future();
		            // q is changed in place rather than cloned, so these fetches and the
		            // distinct-root transform apply to the query returned below.
		            q
		              .Fetch(SelectMode.Fetch, t => t.reports)
		              .Fetch(SelectMode.Fetch, t => t.reports.First().secprofile)
		              .Fetch(SelectMode.Fetch, t => t.secprofile)
		              .TransformUsing(Transformers.DistinctRootEntity);
		        }
		        else
		        {
		            q.EagerLoad(eagerProperties);
		        }

                // Enumerating this future executes the batched clone queries, if any were queued,
                // together with the main query.
                return q
		              .OrderBy(r => r.displayweight).Asc
		              .Future()
		              .ToList()
		              ;
		    });

		    // Runs only when loadFixedReportFilters is set and results are returned. Sets without
		    // reports and reports without filters are skipped, and the remaining filters are
		    // flattened into one sequence for a single call.
		    if (loadFixedReportFilters && results.IsInitNotEmpty())
		    {
		        ReportFilters.LoadFilterValuesFromValueStr(dbScope, results.Where(s => s.reports.IsInitNotEmpty()).SelectMany(s => s.reports).Where(s => s.reportfilters.IsInitNotEmpty()).SelectMany(r => r.reportfilters));
		    }

		    return results;
		}

		public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
		{
			// A null propertyName validates the whole entity. A formattedValue that is not a
			// string becomes null through as, so a value such as 5 also fails as an empty name.
			if (propertyName == null || propertyName == "name")
			{
	            if (string.IsNullOrEmpty((formattedValue == null ? this.name : formattedValue as string)))
	                return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
			}
			return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
		}

		// IgnoreProps <<
		public virtual bool ShouldSerializesecprofile() { return this.secprofile.IsInit(); }
		/// <summary>
		/// Returns false both when reports is uninitialised and when it is empty.
		/// </summary>
		public virtual bool ShouldSerializereports() { return this.reports.IsInitNotEmpty(); }
		// IgnoreProps >>

		public override void OnSerializing()
	    {
	        // This mutates the entity itself: after serializing, reports can be null rather than
	        // an empty set, so later code that adds to it must allow for that.
	        if (!this.ShouldSerializesecprofile())
	            this.secprofile = null;
	        if (!this.ShouldSerializereports())
	            this.reports = null;
	        base.OnSerializing();
	    }
	}
}
