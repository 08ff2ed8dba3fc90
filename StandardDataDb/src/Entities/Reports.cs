/*
 * Defines the stored report definition: a numeric report type, name and description, links to a
 * report set and a security profile, and sets of filters and app settings. Most run and notify
 * flags are nullable per report; the computed properties fall back to the owning report set's
 * value when the report's own value is null, and default when the set is not initialized.
 * ListActiveRunAt applies the same fallback in the query to find the active reports due at end of
 * day, clock-out or cashup. GetRunAtOrNew builds on that list and moves one requested report to
 * the front. The serialization hooks drop associations that are not initialized or are empty
 * before the entity is written out.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using NHibernate;
using NHibernate.Transform;
using StandardUtilities;
using StandardPure;
using NHibernate.SqlCommand;
using Newtonsoft.Json;
using JalsaLix.ApiContracts;

#endregion

namespace StandardDataDb.Entities
{
    /// <summary>
    /// These let a DataContractSerializer accept the HashSet instances that the constructor puts
    /// behind the ISet properties.
    /// </summary>
    [KnownType(typeof(HashSet<ReportFilters>))]
    [KnownType(typeof(HashSet<AppSetts>))]
    public class Reports : BaseEntity<Reports>
    {
        /// <summary>
        /// Values are stored as integers in type, so renumbering a member changes the meaning of
        /// every saved row that uses it.
        /// </summary>
        public enum ReportType
        {
            //Sales

            Item_Sales = 0,
            Item_History = 1,

            Gratuity = 10,

            Sales_Summary = 20,
            Sales_Detail = 21,

            Orders_Detail = 25,

            Eod_Range = 27,

            Deleted_Items = 30,

            Audit_Trail = 40,
            Items_Transfer = 43,
            Payment_Change = 44,
            RePrint = 45,


            Discount_Items = 50,


            Employee_Sales = 60,

            Employee_Attendance = 65,

            Commission = 80,

            Drawer_Cashup = 90,


            Customer_Sales = 100,
            Customer_Detail = 101,


            Account_Detail = 110,
            Account_Balance = 115,


            Invoice = 1000,
            Receipt_Detail = 1010,
        }

        /// <summary>
        /// These strings are the property names that TruncateSaveOrUpdate and ValidateSaveOrUpdate
        /// compare against propertyName.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string type = "type";
            public const string notify_email = "notify_email";
            public const string isnotify_email = "isnotify_email";
            public const string isnotify_or = "isnotify_or";
            public const string runat_eod = "runat_eod";
            public const string runat_cashup = "runat_cashup";
            public const string runat_clockout = "runat_clockout";
            public const string run_visible = "run_visible";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string reportset = "reportset";
            public const string reportfilters = "reportfilters";
            public const string secprofile = "secprofile";
            public const string appsetts = "appsetts";
        }

        #region Fields/Properties

        /// <summary>
        /// The static constructor sets these, then copies the same values onto the
        /// BaseEntity&lt;Reports&gt; statics of the same names.
        /// </summary>
        public static string TableName;
        public static string[] VidTableNames;
        public static string ClassName;
        public static DbFactory.EntityValueType EntityType;

        /// <summary>
        /// A new report is Item_Sales (0) and active, and its sets are empty rather than null, so
        /// callers can add to them at once. Every nullable override stays null, so each setting
        /// inherits from the report set.
        /// </summary>
        public Reports()
        {
            typeEnum = ReportType.Item_Sales;
            isactive = true;

            reportfilters = new HashSet<ReportFilters>();
            appsetts = new HashSet<AppSetts>();
        }

        /// <summary>
        /// Only links the report to the set; every override stays null, so this report starts with
        /// the set's values.
        /// </summary>
        public Reports(ReportSets set)
            : this()
        {
            reportset = set;
        }

        /// <summary>
        /// GetRunAtOrNew uses this to build an unsaved report. Its reportset stays null, so the
        /// fallbacks give false for the run and notify flags and true for RunVisible.
        /// </summary>
        public Reports(ReportType reportType, string reportName)
            :this()
        {
            typeEnum = reportType;
            name = reportName;
        }

        /// <summary>
        /// Ent is created here, so the instance constructor runs once during type initialization.
        /// </summary>
        static Reports()
        {
            TableName = "reports";
            VidTableNames = new string[] { TableName };
            ClassName = "Reports";
            EntityType = DbFactory.EntityValueType.Reports;

            Ent = new Reports();
            BaseEntity<Reports>.TableName = TableName;
            BaseEntity<Reports>.VidTableNames = VidTableNames;
            BaseEntity<Reports>.ClassName = ClassName;
            BaseEntity<Reports>.EntityType = EntityType;
        }

        /// <summary>
        /// Raw stored code; use typeEnum for typed access. An integer with no matching member still
        /// casts, and its ToString is then the number.
        /// </summary>
        public virtual int type { get; set; }

        public virtual string descr { get; set; }


        /// <summary>
        /// Null = defaults to reportset.notify_email
        /// </summary>
        public virtual string notify_email { get; set; }

        /// <summary>
        /// Null = defaults to reportset.isnotify_email
        /// </summary>
        public virtual bool? isnotify_email { get; set; }

        /// <summary>
        /// Null = defaults to reportset.isnotify_or
        /// </summary>
        public virtual bool? isnotify_or { get; set; }

        /// <summary>
        /// Null = defaults to reportset.runat_eod
        /// </summary>
        public virtual bool? runat_eod { get; set; }

        /// <summary>
        /// Null = defaults to reportset.runat_cashup
        /// </summary>
        public virtual bool? runat_cashup { get; set; }

        /// <summary>
        /// Null = defaults to reportset.runat_clockout
        /// </summary>
        public virtual bool? runat_clockout { get; set; }

        /// <summary>
        /// Null = defaults to reportset.run_visible
        /// </summary>
        public virtual bool? run_visible { get; set; }

        public virtual bool isactive { get; set; }

        public virtual ReportSets reportset { get; set; }

        public virtual SecProfiles secprofile { get; set; }

        public virtual ISet<ReportFilters> reportfilters { get; set; }

        public virtual ISet<AppSetts> appsetts { get; set; }
        #endregion


        #region Mapped

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual ReportType typeEnum
        {
            get { return (ReportType)type; }
            set { type = (int)value; }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string typeDisplay
        {
            get
            {
                // The text comes from the member name, for example Sales_Summary, passed through
                // SpaceULcase.
                return typeEnum.ToString().SpaceULcase();
            }
        }


        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid ReportSetId
        {
            get
            {
                return EntityHelper.GetId(reportset);
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReportSetName
        {
            get
            {
                return EntityHelper.GetNameInit(reportset);
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int? ReportSetDisplayWeight
        {
            get
            {
                // Null, not 0, when the set is not initialized, so callers can tell a missing set
                // from a set with weight 0.
                return EntityHelper.IsInit(reportset) ? reportset.displayweight : (int?)null;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual Guid? SecProfileId
        {
            get
            {
                return EntityHelper.GetId(secprofile);
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string SecProfileName
        {
            get
            {
                return EntityHelper.GetNameInit(secprofile);
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual int SecProfileLevel
        {
            get
            {
                // Gives 0 when no security profile is initialized, the same value as a profile
                // whose displayweight is 0.
                return EntityHelper.IsInit(secprofile) ? secprofile.displayweight : 0;
            }
        }




        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ReportSetIsNotifyEmail
        {
            get
            {
                // Each ReportSet* flag getter returns false when the set is not initialized; only
                // ReportSetRunVisible defaults to true.
                return EntityHelper.IsInit(reportset) ? reportset.isnotify_email : false;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsNotifyEmail
        {
            get
            {
                // An explicit report value wins over the set's value: false here with true on the
                // set gives false, while null here with true on the set gives true.
                return isnotify_email ?? ReportSetIsNotifyEmail;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string ReportSetNotifyEmail
        {
            get
            {
                return EntityHelper.IsInit(reportset) ? reportset.notify_email : null;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string NotifyEmail
        {
            get
            {
                // Only null falls back to the set; an empty string on the report is returned as it
                // is and hides the set's address.
                return notify_email ?? ReportSetNotifyEmail;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ReportSetIsNotifyOr
        {
            get
            {
                return EntityHelper.IsInit(reportset) ? reportset.isnotify_or : false;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool IsNotifyOr
        {
            get
            {
                // Same rule as IsNotifyEmail: a non-null report value wins, and null takes the
                // set's flag.
                return isnotify_or ?? ReportSetIsNotifyOr;
            }
        }


        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ReportSetRunAtEod
        {
            get
            {
                return EntityHelper.IsInit(reportset) ? reportset.runat_eod : false;
            }
        }


        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ReportSetRunAtClockOut
        {
            get
            {
                return EntityHelper.IsInit(reportset) ? reportset.runat_clockout : false;
            }
        }


        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ReportSetRunAtCashup
        {
            get
            {
                return EntityHelper.IsInit(reportset) ? reportset.runat_cashup : false;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool RunAtEod
        {
            get
            {
                // Mirrors the where clause in ListActiveRunAt, so an in-memory check and the query
                // agree on which reports run at end of day.
                return runat_eod ?? ReportSetRunAtEod;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool RunAtClockOut
        {
            get
            {
                return runat_clockout ?? ReportSetRunAtClockOut;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool RunAtCashup
        {
            get
            {
                return runat_cashup ?? ReportSetRunAtCashup;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool ReportSetRunVisible
        {
            get
            {
                // Unlike the other set flags, a report with no initialized set counts as visible.
                return EntityHelper.IsInit(reportset) ? reportset.run_visible : true;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool RunVisible
        {
            get
            {
                return run_visible ?? ReportSetRunVisible;
            }
        }

        /// <summary>
        /// Name and descr are passed through Truncate(128) in the outgoing fields array; a null
        /// value stays null. Base processing then runs for every property, including these two.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == Reports.Properties.name)
            {
                fields[idx] = name?.Truncate(128);
            }
            else if (propertyName == Reports.Properties.descr)
            {
                fields[idx] = descr?.Truncate(128);
            }

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// The "*" request fetches all four associations and forces isTransformToRoot on before
        /// calling the base. Joining two collections repeats each root row once per pair of child
        /// rows, so the results must be collapsed back to one row per report.
        /// </summary>
        public override bool EagerLoad(

            IQueryOver<Reports, Reports> cri,
            bool isTransformToRoot, params string[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, "*"))
            {
                isTransformToRoot = true;

                cri.Fetch(SelectMode.Fetch, t => t.reportset)
                    .Fetch(SelectMode.Fetch, t => t.reportfilters)
                    .Fetch(SelectMode.Fetch, t => t.secprofile)
                    .Fetch(SelectMode.Fetch, t => t.appsetts);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }


        #endregion
        #region base overrides

        /// <summary>
        /// A null propertyName means the whole entity is being validated. A null formattedValue
        /// means the current name is checked. A non-string formattedValue becomes null through the
        /// as cast and is rejected as empty.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, string propertyName, object formattedValue)
        {
            if (propertyName == null || propertyName == Reports.Properties.name)
            {
                if (string.IsNullOrEmpty(formattedValue == null ? this.name : formattedValue as string))
                {
                    return new DbRR(this, "Name cannot be empty!", DbRR.DbResult.ERROR_INVALID);
                }
            }

            return base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue);
        }

        #endregion
        #region Additional CRUD methods

        /// <summary>
        /// outReportsRunAt and the return value share the same list. When no flag is set,
        /// ListActiveRunAt returns null, and the list then holds only the new report. Only the
        /// first report of the requested type is moved and renamed; any others of that type stay in
        /// their places.
        /// </summary>
        public static Reports GetRunAtOrNew(
            DbScope dbScope,
            bool runAtEod,
            bool runAtClockOut,
            bool runAtCashup,
            ReportType reportType, string reportName,
            out IList<Reports> outReportsRunAt,
            bool loadFixedReportFiltersFromValueStr = true)
        {
            var reportsRunAt = outReportsRunAt = ListActiveRunAt(dbScope, runAtEod, runAtClockOut, runAtCashup, loadFixedReportFiltersFromValueStr) ?? new List<Reports>();

            var reportToRun = reportsRunAt.FirstOrDefault(r => r.typeEnum == reportType);

            if (reportToRun == null)
            {
                reportToRun = new Reports(reportType, reportName);
                reportsRunAt.Insert(0, reportToRun);
            }
            else
            {
                // This renames the loaded entity itself, not a copy, so the new name shows
                // wherever that instance is used.
                reportToRun.name = reportName;

                reportsRunAt.Remove(reportToRun);
                reportsRunAt.Insert(0, reportToRun);
            }

            return reportToRun;
        }


        /// <summary>
        /// Each true flag adds its own Where, so these filters combine with AND: a report must be
        /// due for every requested event, not just one. With all flags false, the method returns
        /// null and runs no query.
        /// </summary>
        public static IList<Reports> ListActiveRunAt(
            DbScope dbScope,
            bool runAtEod,
            bool runAtClockOut,
            bool runAtCashup,
            bool loadFixedReportFiltersFromValueStr = true)
        {
            if (!runAtEod && !runAtClockOut && !runAtCashup)
            {
                return null;
            }

            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody<List<Reports>>(dbs =>
                {
                    ReportSets As_reportset = null;

                    // JoinAlias makes an inner join, so reports with no report set are never
                    // returned. Both the set and the report must be active.
                    var cri = dbs.QueryOver<Reports>()
                                .JoinAlias(r => r.reportset, () => As_reportset)
                                .Where(r =>
                                    As_reportset.isactive && r.isactive);

                    if (runAtEod)
                    {
                        // Because && binds tighter than ||, this reads as (set flag and no report
                        // override) or report override true. For example, a set with runat_eod
                        // true and a report with runat_eod false is excluded.
                        cri = cri.Where(r => As_reportset.runat_eod && r.runat_eod == null || r.runat_eod == true);
                    }

                    if (runAtClockOut)
                    {
                        cri = cri.Where(r => As_reportset.runat_clockout && r.runat_clockout == null || r.runat_clockout == true);
                    }

                    if (runAtCashup)
                    {
                        cri = cri.Where(r => As_reportset.runat_cashup && r.runat_cashup == null || r.runat_cashup == true);
                    }


                    // Each collection is fetched by its own cloned query, which avoids multiplying
                    // rows across both collections. As Futures, these two queries and the main one
                    // are sent together when ToList enumerates. The session fills the same report
                    // instances, so the clones must be registered before that call.
                    cri.Clone().Fetch(SelectMode.Fetch, r => r.reportfilters).TransformUsing(Transformers.DistinctRootEntity).Future();
                    cri.Clone().Fetch(SelectMode.Fetch, r => r.appsetts).TransformUsing(Transformers.DistinctRootEntity).Future();

                    // Rows are ordered by the set's display weight first, then by the report's own
                    // weight.
                    List<Reports> reports = cri.OrderBy(r => As_reportset.displayweight).Asc
                        .ThenBy(r => r.displayweight).Asc
                        .Fetch(SelectMode.Fetch, r => r.reportset)
                        .Fetch(SelectMode.Fetch, r => r.secprofile).Future().ToList();

                    // Filters from every returned report go into one call. Reports whose filter
                    // set is empty or not initialized are skipped.
                    if (loadFixedReportFiltersFromValueStr && reports.IsNotNOE())
                    {
                        var filters = reports.Where(r => r.reportfilters.IsInitNotEmpty())
                                            .SelectMany(r => r.reportfilters).ToList();

                        if (filters.IsNotNOE())
                        {
                            ReportFilters.LoadFilterValuesFromValueStr(dbs, filters);
                        }
                    }

                    return reports;
                }, typeof(Reports));

        }

        #endregion

        #region Serialization

        /// <summary>
        /// These follow the Json.NET ShouldSerialize&lt;property&gt; convention, so a field is
        /// written only when its association or set is initialized, or is initialized and not
        /// empty.
        /// </summary>
        public virtual bool ShouldSerializereportset()
        {
            return EntityHelper.IsInit(reportset);
        }

        public virtual bool ShouldSerializesecprofile()
        {
            return EntityHelper.IsInit(secprofile);
        }

        public virtual bool ShouldSerializereportfilters()
        {
            return EntityHelper.IsInitNotEmpty(reportfilters);
        }
        public virtual bool ShouldSerializeappsetts()
        {
            return EntityHelper.IsInitNotEmpty(appsetts);
        }

        /// <summary>
        /// This sets the skipped associations to null on the entity itself. After it runs,
        /// reportfilters or appsetts may be null, and code that adds to them afterwards must
        /// recreate the set first.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializereportset())
            {
                reportset = null;
            }

            if (!ShouldSerializesecprofile())
            {
                secprofile = null;
            }

            if (!ShouldSerializereportfilters())
            {
                reportfilters = null;
            }
            if (!ShouldSerializeappsetts())
            {
                appsetts = null;
            }


            base.OnSerializing();
        }

        #endregion
    }
}
