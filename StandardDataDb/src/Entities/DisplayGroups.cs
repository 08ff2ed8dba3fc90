/*
 * Models a named, weighted group that owns a set of DisplayEnts rules. GetVarsForIsAllowed gathers
 * the current register, price level, job, user, desk, clock and site values that IsAllowed
 * expects. A group is allowed when it has no active initialized rules or when any one rule allows.
 * AreEqual compares two groups and their rules paired in idx order. Before a sync save,
 * PreSyncSaveOrUpdate replaces the stored rule rows with id-less copies and first saves any
 * referenced price levels, jobs, users or periods that are not yet in the database.
 */
namespace StandardDataDb.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using NHibernate;

    using StandardPure;
    using StandardDataDb.Provider;
    using StandardUtilities;

    using NHibernate.Criterion;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;

    /// <summary>
    /// The displayents property is typed as ISet, so DataContractSerializer must be told that a
    /// HashSet&lt;DisplayEnts&gt; can appear there.
    /// </summary>
    [KnownType(typeof(HashSet<DisplayEnts>))]
    public class DisplayGroups : BaseEntity<DisplayGroups>
    {
        public class Properties
        {
            public const string id = "id";
            public const string name = "name";
            public const string descr = "descr";
            public const string displayweight = "displayweight";
            public const string isactive = "isactive";
            public const string displayents = "displayents";
        }

        public DisplayGroups()
        {
            isactive = true;
            // Fresh groups get an empty, non-null rule set.
            displayents = new HashSet<DisplayEnts>();
        }

        public DisplayGroups(DbScope dbScope, bool setMaxDisplayWeight) : this()
        {
            // Places the group last in weight order: if the current maximum is 7, the new weight
            // is 8.
            if (setMaxDisplayWeight)
                this.displayweight = GetMaxDisplayweight(dbScope, false) + 1;
        }

        static DisplayGroups()
        {
            TableName = "displaygroups";
            // Lists the rule table alongside the group's own table; DisplayEnts lists only its
            // own.
            VidTableNames = new string[] { TableName, DisplayEnts.TableName };
            ClassName = "DisplayGroups";
            EntityType = DbFactory.EntityValueType.DisplayGroups;
            // Unlike DisplayEnts, groups are flagged for data sync, and the flag is copied to the
            // base class like the other statics.
            DataSync = true;

            Ent = new DisplayGroups();
            BaseEntity<DisplayGroups>.TableName = TableName;
            BaseEntity<DisplayGroups>.VidTableNames = VidTableNames;
            BaseEntity<DisplayGroups>.ClassName = ClassName;
            BaseEntity<DisplayGroups>.EntityType = EntityType;
            BaseEntity<DisplayGroups>.DataSync = DataSync;
        }

        public static string TableName;

        public static string[] VidTableNames;

        public static string ClassName;

        public static DbFactory.EntityValueType EntityType;

        public static bool DataSync;

        #region Properties

        public virtual string descr { get; set; }

        public virtual bool isactive { get; set; }

        #endregion Properties

        #region Child Properties

        public virtual ISet<DisplayEnts> displayents { get; set; }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual IEnumerable<DisplayEnts> DisplayEntsInitAndActive
        {
            get
            {
                // Returns null when the set is uninitialized or empty; otherwise returns a
                // deferred filter that is re-evaluated on each enumeration.
                return this.displayents.IsInitNotEmpty() ? this.displayents.Where(c => (c.IsInit() && c.isactive)).Select(c => c) : null;
            }
        }

        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual string DisplayEntsDisplay
        {
            get
            {
                var displayEnts = DisplayEntsInitAndActive;
                if (displayEnts.IsNOE()) return null;
                // Puts each rule's DisplayInfo on its own line; empty summaries are dropped.
                return StrHelper.JoinNotNOE(",\n", displayEnts.Where(c => (c.IsInit() && c.isactive)).Select(c => c.DisplayInfo));
            }
        }

        #endregion Child Properties

        #region Static domain - related

        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            // Name and descr are each cut to 128 characters; unlike DisplayEnts, no TrimEmpty2Null
            // is applied.
            if (propertyName == Properties.name)
                fields[idx] = name?.Truncate(128);
            else if (propertyName == Properties.descr)
                fields[idx] = descr?.Truncate(128);

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        public override bool EagerLoad(IQueryOver<DisplayGroups, DisplayGroups> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            // Only the "*" request fetches the rule set and each rule's price level, job, user and
            // period in the same query. Here First() serves only as a path to the child element
            // and is not executed.
            if (Egr.IsEagerProperty(eagerProperties, "*", null))
            {
                // Forced on whenever the child collection is joined.
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, g => g.displayents)
                .Fetch(SelectMode.Fetch, g => g.displayents.First().pricelvl)
                .Fetch(SelectMode.Fetch, g => g.displayents.First().userjob)
                .Fetch(SelectMode.Fetch, g => g.displayents.First().user)
                .Fetch(SelectMode.Fetch, g => g.displayents.First().period);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        public static System.Collections.Generic.IList<DisplayGroups> List(DbScope dbScope, params string[] eagerProperties)
        {
            // Lists every group, with no filter, ordered by displayweight.
            return BaseEntity<DisplayGroups>.ListWhere(dbScope,
                null as System.Linq.Expressions.Expression<System.Func<DisplayGroups, bool>>,
                g => g.displayweight, null, true, null, null, false, eagerProperties);
        }

        public static void GetVarsForIsAllowed(out int? crNr, out PriceLevels pl, out UserJobs usrJob, out Users usr, 
            out Desks desk, out DateTime clock, out string siteTag, out string siteName, Receipts currentReceipt = null)
        {
            crNr = DbVars.CRNR;
            // A receipt passed in takes precedence; otherwise the price level comes from
            // DbVars.receipt, and pl is null if there is no receipt.
            pl = currentReceipt != null ? currentReceipt.pricelvl : DbVars.receipt?.pricelvl;
            usrJob = DbVars.CurrentUserJob;
            usr = DbVars.user;
            desk = DbVars.StartupDesk;
            clock = ClockHelper.Clock;
            siteTag = AppSetts.SiteTag;
            siteName = AppSetts.SiteNameExe;
        }

        /// <summary>
        /// Rules combine by OR, while criteria inside one rule combine by AND. Example: rules with
        /// crnr 1 and crnr 2, called with crNr 2, give true. No active rules means the group is
        /// allowed, and an exception is logged and also yields true.
        /// </summary>
        public virtual bool IsAllowed(int? crNr, PriceLevels pl, UserJobs usrJob, Users usr, Desks desk, DateTime clock, string siteTag, string siteName)
        {
            try
            {
                IEnumerable<DisplayEnts> displayEnts = DisplayEntsInitAndActive;
                if (displayEnts.IsNOE()) return true;
                else return displayEnts.Any(e => e.IsAllowed(crNr, pl, usrJob, usr, desk, clock, siteTag, siteName));
            }
            catch (Exception excp)
            {
                excp.Ex(typeof(DisplayGroups));
                return true;
            }
        }

        /// <summary>
        /// Returns false as soon as any NotEqVid or NotEqCount reports a difference. Rules are
        /// compared only when both groups are initialized and equal, so a pair with nulls or
        /// uninitialized groups falls through to true. Any exception returns false.
        /// </summary>
        public static bool AreEqual(DisplayGroups dg1, DisplayGroups dg2)
        {
            try
            {
                if (dg1.NotEqVid(dg2, out var eq, out var nullsOrNotInits)) return false;
                if (!nullsOrNotInits && eq)
                {
                    if (dg1.displayents.NotEqCount(dg2.displayents, out eq, out nullsOrNotInits)) return false;
                    if (!nullsOrNotInits && eq)
                    {
                        // Both sets are ordered by idx, so rules are compared pairwise by
                        // position.
                        var enDisplayEnts2 = dg2.displayents.OrderBy(c => c.idx).GetEnumerator();
                        foreach (DisplayEnts displayent1 in dg1.displayents.OrderBy(c => c.idx))
                        {
                            if (!enDisplayEnts2.MoveNext()) return false;
                            DisplayEnts displayent2 = enDisplayEnts2.Current;

                            if (displayent1.NotEqVid(displayent2, out eq, out nullsOrNotInits)) return false;
                            // Each rule's price level, job, user and period are compared as well;
                            // the first difference returns false.
                            if (!nullsOrNotInits || eq)
                                if (displayent1.pricelvl.NotEqVid(displayent2.pricelvl, out eq, out nullsOrNotInits) ||
                                    displayent1.userjob.NotEqVid(displayent2.userjob, out eq, out nullsOrNotInits) ||
                                    displayent1.user.NotEqVid(displayent2.user, out eq, out nullsOrNotInits) ||
                                    displayent1.period.NotEqVid(displayent2.period, out eq, out nullsOrNotInits)) return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception excp)
            {
                excp.Ex(typeof(DisplayGroups));
                return false;
            }
        }

        /// <summary>
        /// Runs only when the set and every rule in it are initialized; otherwise the set is nulled
        /// before the base step. For each of the four referenced types, it looks up which distinct
        /// ids already exist and saves the missing ones with SaveSync. The first result that is not
        /// OK is returned at once, and the base step is then skipped.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
            if (this.displayents.IsInit() && this.displayents.All(p => p.IsInit()))
            {
                // Deletes this group's stored rule rows before the copies are attached, so the old
                // rows are not left beside the re-inserted ones.
                dbScope.CreateSQLQuery("DELETE FROM " + DisplayEnts.TableName + " WHERE displaygroupid = :aid").SetParameter("aid", this.id).ExecuteUpdate();
                // Id-less copies make every rule insert as a new row.
                var procurementjobitems = this.displayents.Select(p => p.ShallowCopyNoId()).ToList();
                this.displayents = new HashSet<DisplayEnts>(procurementjobitems);

                var pricelevels = this.displayents.Where(p => p.pricelvl.IsInit()).Select(p => p.pricelvl).Distinct().ToList();
                if (pricelevels.IsNotNOE())
                {
                    var existingDbIds = BaseEntity<PriceLevels>.ListExistById(dbScope, pricelevels.Select(i => i.id).ToList());
                    foreach (var item in pricelevels.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var result = item.SaveSync(dbScope, sync);
                        if (result.IsNotOk()) return result;
                    }
                }

                var jobs = this.displayents.Where(p => p.userjob.IsInit()).Select(p => p.userjob).Distinct().ToList();
                if (jobs.IsNotNOE())
                {
                    var existingDbIds = BaseEntity<UserJobs>.ListExistById(dbScope, jobs.Select(i => i.id).ToList());
                    foreach (var item in jobs.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var result = item.SaveSync(dbScope, sync);
                        if (result.IsNotOk()) return result;
                    }
                }

                var users = this.displayents.Where(p => p.user.IsInit()).Select(p => p.user).Distinct().ToList();
                if (users.IsNotNOE())
                {
                    var existingDbIds = BaseEntity<Users>.ListExistById(dbScope, users.Select(i => i.id).ToList());
                    foreach (var item in users.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var result = item.SaveSync(dbScope, sync);
                        if (result.IsNotOk()) return result;
                    }
                }

                var periods = this.displayents.Where(p => p.period.IsInit()).Select(p => p.period).Distinct().ToList();
                if (periods.IsNotNOE())
                {
                    var existingDbIds = BaseEntity<Periods>.ListExistById(dbScope, periods.Select(i => i.id).ToList());
                    foreach (var item in periods.Where(i => !existingDbIds.Contains(i.id)))
                    {
                        var result = item.SaveSync(dbScope, sync);
                        if (result.IsNotOk()) return result;
                    }
                }
            }
            else this.displayents = null;

            return base.PreSyncSaveOrUpdate(dbScope, sync);
        }

        /// <summary>
        /// Newtonsoft.Json uses this to skip a rule set that is not initialized.
        /// </summary>
        public virtual bool ShouldSerializedisplayents()
        {
            return this.displayents.IsInit();
        }

        public override void OnSerializing()
        {
            // Like DisplayEnts, this nulls the set on the live object itself before the base step.
            if (!ShouldSerializedisplayents()) this.displayents = null;

            base.OnSerializing();
        }
    }

    #endregion Static domain - related
}
