/*
 * Defines the user-job entity and the link entity that ties users to jobs, both stored through
 * NHibernate via BaseEntity<T>. Each static constructor copies its class's table name, class name
 * and entity type into the BaseEntity<T> statics, plus the soft-delete flag for UserJobs. Static
 * fields of a generic base are separate per closed type, so each entity keeps its own metadata.
 * UserJobs overrides base hooks on three paths: saving (truncation, name validation, pre-sync
 * cleanup of settings and menu category), deleting (a clocked-in check, then queries removing
 * dependent rows) and serializing, where uninitialized references are nulled before the base runs.
 */
using NHibernate;
using NHibernate.Linq;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using static StandardDataDb.DbFactory;

namespace StandardDataDb.Entities
{
    public class UserJobs : BaseEntity<UserJobs>
    {
        public static String TableName = "userjobs";
        public static String[] VidTableNames = new String[] { TableName };
        public static String ClassName = "UserJobs";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.UserJobs;
        public static Boolean SoftDelete = true;

        /// <summary>
        /// Runs once before UserJobs is first used; it stores an instance in Ent and fills the
        /// BaseEntity&lt;UserJobs&gt; statics that the base reads instead of these public fields.
        /// </summary>
        static UserJobs()
        {
            Ent = new UserJobs();
            BaseEntity<UserJobs>.TableName = TableName;
            BaseEntity<UserJobs>.VidTableNames = VidTableNames;
            BaseEntity<UserJobs>.ClassName = ClassName;
            BaseEntity<UserJobs>.EntityType = EntityType;
            BaseEntity<UserJobs>.SoftDelete = SoftDelete;
        }

        /// <summary>
        /// New jobs start active and not deleted, with an empty appsetts set rather than null, so
        /// callers can add settings at once.
        /// </summary>
        public UserJobs()
        {
            this.isactive = true;
            this.isdeleted = false;
            this.appsetts = new HashSet<AppSetts>();
        }



        #region Columns

        public virtual String descr { get; set; }
        public virtual bool isactive { get; set; }
        public virtual MenuCategories menucat { get; set; }
        public virtual ISet<AppSetts> appsetts { get; set; }

        #endregion



        #region Props

        /// <summary>
        /// Property-name constants used as switch labels in TruncateSaveOrUpdate, in validation and
        /// as eager-load keys, so each must match the mapped property name.
        /// </summary>
        public class Properties
        {
            public const String id = "id";
            public const String name = "name";
            public const String descr = "descr";
            public const String isactive = "isactive";
            public const String isdeleted = "isdeleted";
            public const String menucat = "menucat";
            public const String appsetts = "appsetts";
        }

        #endregion


        /// <summary>
        /// Called per property when a row is written: name is limited to 64 and descr to 128 by
        /// Truncate, and null values stay null through ?.; every property, truncated or not, then
        /// goes on to the base.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            switch (propertyName)
            {
                case Properties.name: fields[idx] = this.name?.Truncate(64); break;
                case Properties.descr: fields[idx] = this.descr?.Truncate(128); break;
            }

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }


        #region Override Helpers

        /// <summary>
        /// Fetching menucat joins a single row, but fetching the appsetts collection gives one
        /// result row per setting, so isTransformToRoot is forced true before base.EagerLoad; each
        /// setting's valuesecprofile is joined in the same query.
        /// </summary>
        public override bool EagerLoad(IQueryOver<UserJobs, UserJobs> cri, bool isTransformToRoot, params String[] eagerProperties)
        {
            if (Egr.IsEagerProperty(eagerProperties, "@", Properties.menucat))
                cri.Fetch(SelectMode.Fetch, u => u.menucat);

            if (Egr.IsEagerProperty(eagerProperties, "?A", Properties.appsetts))
            {
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, t => t.appsetts).Fetch(SelectMode.Fetch, t => t.appsetts.First().valuesecprofile);
            }

            return (base.EagerLoad(cri, isTransformToRoot, eagerProperties));
        }

        #endregion


        #region Query Helpers

        /// <summary>
        /// Returns every job with no filter, sorted by name ascending, passing the requested eager
        /// properties on to ListWhere.
        /// </summary>
        public static IList<UserJobs> List(DbScope dbScope, params String[] eagerProperties)
        {
            return (ListWhere(dbScope,
                            null,
                            j => j.name,
                            orderByAscending: true,
                            eagerProperties: eagerProperties));
        }

        #endregion


        #region Validation Override Helpers

        /// <summary>
        /// A null propertyName means the whole entity is being validated, so the name check runs
        /// then as well as on a name-only update. The candidate is formattedValue when given, else
        /// the current name, and a non-string formattedValue becomes null through as and also
        /// fails. Example: formattedValue null and name "" returns ERROR_INVALID before any base
        /// validation.
        /// </summary>
        public override DbRR ValidateSaveOrUpdate(DbScope dbScope, String propertyName, Object formattedValue)
        {
            if ((propertyName is null) || (propertyName == UserJobs.Properties.name))
            {
                if (String.IsNullOrEmpty(formattedValue is null ? this.name : (formattedValue as String)))
                {
                    return (new DbRR(this, $"Name cannot be empty!", DbRR.DbResult.ERROR_INVALID));
                }


            }

            return (base.ValidateSaveOrUpdate(dbScope, propertyName, formattedValue));
        }


        /// <summary>
        /// Returns HQL deletes without running them: they remove link rows, DisplayEnts and
        /// AppSetts that point at this job. The queries name entity classes, not tables, and bind
        /// this entity as :pold.
        /// </summary>
        public override IList<IQuery> PreDeleteQueries(DbScope dbScope)
        {
            return (new List<IQuery> {
                    //clean up all related superstructures

                    dbScope.CreateQuery($"delete from {UserJobs2User.ClassName} m where m.userjob = :pold").SetParameter("pold", this),
                     dbScope.CreateQuery($"delete from {DisplayEnts.ClassName} m where m.userjob = :pold").SetParameter("pold", this),
                      dbScope.CreateQuery($"delete from {AppSetts.ClassName} m where m.userjob = :pold").SetParameter("pold", this)
             });
        }

        /// <summary>
        /// Deletion is refused while Clockins.GetClockedInCount reports clock-ins for this job; a
        /// count of 3 gives "'Cashier' is used by 3 users", and only a count of 0 reaches the base
        /// check.
        /// </summary>
        public override DbRR ValidateDelete(DbScope dbScope)
        {
            int clockedInCount = Clockins.GetClockedInCount(dbScope, null, this);
            if (clockedInCount > 0)
            {
                return (new DbRR(this, $"'{this.name}' is used by {clockedInCount} users", DbRR.DbResult.ERROR_INVALID));
            }

            return (base.ValidateDelete(dbScope));
        }

        /// <summary>
        /// Prepares a synced job before it is saved. appsetts is kept only when the collection and
        /// every element pass EntityHelper.IsInit; otherwise it is set to null. Kept settings
        /// replace this job's rows: raw SQL removes every AppSetts row with this userjobid,
        /// duplicates are dropped, ids still found in the table are skipped, the rest are saved
        /// with SaveSync, and the first non-OK result is returned at once.
        /// </summary>
        public override DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
            if (EntityHelper.IsInit(appsetts))
            {
                if (appsetts.All(d => EntityHelper.IsInit(d)))
                {
                    //ensure does not exist already
                    dbScope.CreateSQLQuery($"DELETE FROM {AppSetts.TableName} WHERE userjobid = :aid")
                        .SetParameter("aid", this.id)
                        .ExecuteUpdate();

                    List<AppSetts> validList = appsetts.Distinct().ToList();
                    if (validList.IsNotNOE())
                    {
                        // includeDeleted: true counts soft-deleted rows as existing, so their ids
                        // are not inserted again.
                        var existingDbIds = AppSetts.ListExistById(dbScope, validList.Select(i => i.id).ToList(), includeDeleted: true);

                        foreach (var es in validList.Where(i => !existingDbIds.Contains(i.id)))
                        {
                            DbRR rr;
                            if (DbRRHelper.IsNotOk(rr = es.SaveSync(dbScope, sync)))
                                return (rr);
                        }
                    }
                }
                else
                {
                    this.appsetts = null;
                }
            }
            else
            {
                this.appsetts = null;
            }


            // A menu category that is not in this database is dropped instead of being saved as a
            // dangling reference.
            if (EntityHelper.IsInit(menucat) && !MenuCategories.IsExistById(dbScope, menucat.id))
            {
                menucat = null;
            }

            return (base.PreSyncSaveOrUpdate(dbScope, sync));
        }


        #endregion


        /// <summary>
        /// Uses the ShouldSerialize{Property} naming pattern, so a serializer that honors it skips
        /// menucat when EntityHelper.IsInit rejects it.
        /// </summary>
        public virtual bool ShouldSerializemenucat()
        {
            return EntityHelper.IsInit(menucat);
        }

        public virtual bool ShouldSerializeappsetts()
        {
            return EntityHelper.IsInit(appsetts);
        }

        /// <summary>
        /// Nulls references that fail EntityHelper.IsInit, so serialization does not walk into
        /// them; the fields on the live object are cleared before the base finishes.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializemenucat())
            {
                menucat = null;
            }

            if (!ShouldSerializeappsetts())
            {
                appsetts = null;
            }

            base.OnSerializing();
        }
    }


    /// <summary>
    /// Link row between one Users and one UserJobs; UserJobs.PreDeleteQueries removes these rows by
    /// userjob before a job is deleted.
    /// </summary>
    public class UserJobs2User : BaseEntity<UserJobs2User>
    {
        public static String TableName = $"userjobs2user";
        public static String[] VidTableNames = new String[] { TableName };
        public static String ClassName = "UserJobs2User";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.UserJobs2User;

        static UserJobs2User()
        {
            Ent = new UserJobs2User();
            BaseEntity<UserJobs2User>.TableName = TableName;
            BaseEntity<UserJobs2User>.VidTableNames = VidTableNames;
            BaseEntity<UserJobs2User>.ClassName = ClassName;
            BaseEntity<UserJobs2User>.EntityType = EntityType;
        }

        public UserJobs2User() { }



        #region Columns 

        public virtual Users user { set; get; }
        public virtual UserJobs userjob { set; get; }

        #endregion



        #region Props

        /// <summary>
        /// Holds the navigation names user and userjob alongside the id-style names userid and
        /// userjobid.
        /// </summary>
        public class Properties
        {
            public const String id = "id";
            public const String userid = "userid";
            public const String userjobid = "userjobid";
            public const String user = "user";
            public const String userjob = "userjob";
        }

        #endregion



        public virtual bool ShouldSerializeuser()
        {
            return EntityHelper.IsInit(user);
        }

        public virtual bool ShouldSerializeuserjob()
        {
            return EntityHelper.IsInit(userjob);
        }

        /// <summary>
        /// Works like UserJobs.OnSerializing: a user or userjob that fails EntityHelper.IsInit is
        /// nulled before the base runs.
        /// </summary>
        public override void OnSerializing()
        {
            if (!ShouldSerializeuser())
            {
                user = null;
            }

            if (!ShouldSerializeuserjob())
            {
                userjob = null;
            }

            base.OnSerializing();
        }
    }
}
