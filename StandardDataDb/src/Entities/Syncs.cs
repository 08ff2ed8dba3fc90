/*
 * Maps rows of the syncs table, each recording one sync operation: which root flow it belongs to,
 * what it does (create, update, delete, get), its status, and the table name and id of the entity
 * it concerns. Rows can link to a parent sync and hold child syncs, and they carry their sending
 * and receiving sites. The integer columns are exposed through enum wrapper properties, flag
 * properties and display properties. Static helpers list rows in idx order and delete old
 * non-pending rows with raw SQL in a transaction. Two dispatchers route on tablename:
 * JsonToEntitiesByTableName hands an incoming sync to the matching entity type's HandleSync, and
 * EntitiesToJsonByTableName loads entities by id and serializes them for sending.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using System.Linq;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System.Linq.Expressions;
using JalsaLix.ApiContracts;
using Azure.Messaging.ServiceBus;
using System.Data;
using System.Runtime.Serialization;

namespace StandardDataDb.Entities
{
    //Table: syncs

    public class Syncs : BaseEntity<Syncs>
    {
        /// <summary>
        /// These statics are public and mutable. The static constructor assigns each of them again
        /// from its own literal, so a change made only in these initializers is overwritten.
        /// </summary>
        public static string TableName = "syncs";
        /// <summary>
        /// Holds just this entity's own table name, as a one-element array.
        /// </summary>
        public static string[] VidTableNames = { TableName };
        public static string ClassName = "Syncs";
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.Syncs;
        /// <summary>
        /// False for this entity. The value is copied into BaseEntity&lt;Syncs&gt;.DataSync by the
        /// static constructor.
        /// </summary>
        public static bool DataSync = false;

        //====================================================================================

        public enum SyncRootType
        {
            /// <summary>
            /// Stored as an int in the roottype column, so these numbers must stay stable once rows
            /// exist. The numbering has gaps (0, 10, 50), and DeleteDeprecatedFinished filters by
            /// this value.
            /// </summary>
            Multisite = 0,
            OnlineReports = 10,
            Import = 50,
        }

        /// <summary>
        /// Stored in the status column. Pending (0) is the only status that isIdle treats as
        /// waiting. DeleteDeprecatedFinished removes rows with any other value, Duplicate included.
        /// </summary>
        public enum SyncStatus
        {
            Pending = 0,
            Duplicate = 17,
            Finished = 255,
        }

        /// <summary>
        /// Stored in the type column. The numbering has a gap before GetEntity, so casts from
        /// unknown ints are not caught here.
        /// </summary>
        public enum SyncType
        {
            UpdateEntity = 0,
            CreateEntity = 1,
            DeleteEntity = 2,
            GetEntity = 10,
        }

        /// <summary>
        /// Stored in the nullable exstatus column. A null there means no value has been set, and
        /// the wrapper below keeps it null.
        /// </summary>
        public enum SyncExStatus
        {
            Sent = 0,
            Received = 1,
        }

        /// <summary>
        /// Defaults are Multisite, UpdateEntity and Pending, which all map to 0, the same as the
        /// int defaults. The child list is created so that a new instance has a collection for
        /// children instead of null.
        /// </summary>
        public Syncs() : base()
        {
            roottypeEnum = SyncRootType.Multisite;
            typeEnum = SyncType.UpdateEntity;
            statusEnum = SyncStatus.Pending;

            childsyncs = new List<Syncs>();
        }

        /// <summary>
        /// Chains to the default constructor, so childsyncs is already an empty list. It also
        /// stamps appver with the running application's version string. The description defaults to
        /// null and is clipped to 1024 characters when saved.
        /// </summary>
        public Syncs(SyncRootType syncRootType, SyncType syncType, SyncStatus syncStatus, string tableName, Guid entityId, string description = null) : this()
        {
            roottypeEnum = syncRootType;
            typeEnum = syncType;
            statusEnum = syncStatus;
            
            tablename = tableName;
            entityid = entityId;
            descr = description;
            appver = VersionHelper.AppVersionString;
        }

        /// <summary>
        /// Runs once, before the first use of Syncs, and sets up both this class's statics and the
        /// generic base's copies.
        /// </summary>
        static Syncs()
        {
            TableName = "syncs";
            VidTableNames = new string[] { TableName };
            ClassName = "Syncs";
            EntityType = DbFactory.EntityValueType.Syncs;
            DataSync = false;

            // Creates a default instance and stores it in Ent before the metadata is copied to the
            // base statics below.
            Ent = new Syncs();

            // The statics declared on Syncs hide the same-named statics of BaseEntity<Syncs>. Code
            // in the base sees only its own copies, so they are assigned explicitly here.
            BaseEntity<Syncs>.TableName = TableName;
            BaseEntity<Syncs>.VidTableNames = VidTableNames;
            BaseEntity<Syncs>.ClassName = ClassName;
            BaseEntity<Syncs>.EntityType = EntityType;
            BaseEntity<Syncs>.DataSync = DataSync;

        }

        /// <summary>
        /// With recursive set, each child is zeroed (recursively too) before this row's own id. The
        /// null-conditional skips a null collection. Non-recursive calls leave the children alone
        /// and only pass the flag on to the base.
        /// </summary>
        public override void ZeroId(bool recursive = false)
        {
            if (recursive)
            {
                childsyncs?.ForEach(i => i.ZeroId(true));
            }

            base.ZeroId(recursive);
        }

        //====================================================================================

        [IgnoreDataMember]
        public virtual long idx { get; set; }

        /// <summary>
        /// Raw int columns behind the enum wrappers. The wrappers cast without any range check, so
        /// an unknown stored number becomes an unnamed enum value, and its Display text is built
        /// from the number.
        /// </summary>
        public virtual int roottype { get; set; }
        public virtual int type { get; set; }
        public virtual int status { get; set; }
        /// <summary>
        /// Nullable, unlike the other three codes. exstatusEnum passes null through both ways.
        /// </summary>
        public virtual int? exstatus { get; set; }

        /// <summary>
        /// This is the dispatch key for both dispatchers and is compared exactly against each
        /// entity type's TableName. It is clipped to 32 characters on save.
        /// </summary>
        public virtual string tablename { get; set; }
        /// <summary>
        /// Id of the entity this sync is about. IsDuplicate compares it directly, so a null here
        /// matches only another null.
        /// </summary>
        public virtual Guid? entityid { get; set; }

        public virtual string descr { get; set; }
        /// <summary>
        /// Clipped to 32 characters on save. The second constructor fills it with the current
        /// application version.
        /// </summary>
        public virtual string appver { get; set; }

        public virtual Guid? node_uuid { get; set; }

        /// <summary>
        /// Read for display through EntityHelper.GetNameInit. EagerLoad fetches both sites,
        /// together with parentsync, when the default eager condition holds.
        /// </summary>
        public virtual Sites fromsite { get; set; }
        public virtual Sites tosite { get; set; }

        /// <summary>
        /// Null means this row is a top-level sync: IsParent is true and IsChild is false. List can
        /// filter on this through isParent.
        /// </summary>
        public virtual Syncs parentsync { get; set; }
        public virtual ICollection<Syncs> childsyncs { get; set; }

        //====================================================================================

        [IgnoreDataMember]
        public virtual SyncRootType roottypeEnum
        {
            get
            {
                // Plain cast: a stored 7, for example, yields (SyncRootType)7, which matches none
                // of the IsRootType flags.
                return (SyncRootType)roottype;
            }
            set
            {
                roottype = (int)value;
            }
        }

        [IgnoreDataMember]
        public virtual SyncType typeEnum
        {
            get
            {
                return (SyncType)type;
            }
            set
            {
                type = (int)value;
            }
        }

        [IgnoreDataMember]
        public virtual SyncStatus statusEnum
        {
            get
            {
                return (SyncStatus)status;
            }
            set
            {
                status = (int)value;
            }
        }

        [IgnoreDataMember]
        public virtual SyncExStatus? exstatusEnum
        {
            get
            {
                // A null column gives a null enum instead of a cast of 0, so Sent (0) and "not
                // set" stay distinct.
                if (exstatus == null) return null;
                return (SyncExStatus)exstatus;
            }
            set
            {
                // Casting a null enum gives a null int, which clears the column.
                exstatus = (int?)value;
            }
        }

        [IgnoreDataMember]
        public virtual string roottypeDisplay
        {
            get
            {
                // The text is built from the enum member name, so renaming a member changes what
                // is displayed.
                return roottypeEnum.ToString().SpaceULcase();
            }
        }

        [IgnoreDataMember]
        public virtual string typeDisplay
        {
            get
            {
                return typeEnum.ToString().SpaceULcase();
            }
        }

        [IgnoreDataMember]
        public virtual string statusDisplay
        {
            get
            {
                return statusEnum.ToString().SpaceULcase();
            }
        }

        [IgnoreDataMember]
        public virtual string exstatusDisplay
        {
            get
            {
                // When exstatusEnum is null, Nullable.ToString() returns an empty string, so
                // SpaceULcase receives "" and not a member name.
                return exstatusEnum.ToString().SpaceULcase();
            }
        }

        [IgnoreDataMember]
        public virtual bool IsRootTypeMultisite
        {
            get
            {
                return roottypeEnum == SyncRootType.Multisite;
            }
        }

        [IgnoreDataMember]
        public virtual bool IsRootTypeOnlineReports
        {
            get
            {
                return roottypeEnum == SyncRootType.OnlineReports;
            }
        }

        [IgnoreDataMember]
        public virtual bool IsRootTypeImport
        {
            get
            {
                return roottypeEnum == SyncRootType.Import;
            }
        }


        [IgnoreDataMember]
        public virtual bool IsTypeUpdateEntity
        {
            get
            {
                return typeEnum == SyncType.UpdateEntity;
            }
        }

        [IgnoreDataMember]
        public virtual bool IsTypeCreateEntity
        {
            get
            {
                return typeEnum == SyncType.CreateEntity;
            }
        }

        [IgnoreDataMember]
        public virtual bool IsTypeDeleteEntity
        {
            get
            {
                return typeEnum == SyncType.DeleteEntity;
            }
        }

        [IgnoreDataMember]
        public virtual bool IsTypeGetEntity
        {
            get
            {
                return typeEnum == SyncType.GetEntity;
            }
        }

        /// <summary>
        /// Id of the parent sync through EntityHelper.GetIdNullable; for a top-level sync this is
        /// null.
        /// </summary>
        [IgnoreDataMember]
        public virtual Guid? ParentId
        {
            get
            {
                return EntityHelper.GetIdNullable(parentsync);
            }
        }

        [IgnoreDataMember]
        /// <summary>
        /// Still waiting to be handled: pending, not marked duplicate or finished.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        public virtual bool isIdle => statusEnum == SyncStatus.Pending;

        /// <summary>
        /// Negation of IsChild: true for any row without a parent, including a standalone sync that
        /// has no children.
        /// </summary>
        public virtual bool IsParent
        {
            get
            {
                return parentsync == null;
            }
        }

        [IgnoreDataMember]
        public virtual bool IsChild
        {
            get
            {
                return parentsync != null;
            }
        }


        /// <summary>
        /// Count of loaded children; falls back to 0 when EntityHelper.IsInitCount returns null.
        /// </summary>
        [IgnoreDataMember]
        public virtual int ChildsQty
        {
            get
            {
                return EntityHelper.IsInitCount(childsyncs) ?? 0;
            }
        }

        [IgnoreDataMember]
        public virtual string FromSiteName
        {
            get
            {
                return EntityHelper.GetNameInit(fromsite);
            }
        }

        [IgnoreDataMember]
        public virtual string ToSiteName
        {
            get
            {
                return EntityHelper.GetNameInit(tosite);
            }
        }

        /// <summary>
        /// The Service Bus message this sync was received in, if any. It is set at runtime and read
        /// only through MsgPriority.
        /// </summary>
        [IgnoreDataMember]
        public virtual ServiceBusReceivedMessage Msg { get; set; } = null;

        [IgnoreDataMember]
        public virtual int MsgPriority
        {
            get
            {
                // No message gives priority 0. Otherwise the "priority" application property is
                // read, with a default of 0.
                if (Msg == null) return 0;
                return Msg.MsgGetIntOrDefault("priority", 0);
            }
        }

        //====================================================================================

        public virtual string EntityJSON { get; set; }

        /// <summary>
        /// Called for each property being written. fields[idx] is the slot for propertyName, and it
        /// is replaced with the entity's own value clipped by Truncate. For example, a 40-character
        /// appver is cut with a limit of 32. Properties other than these three are left untouched
        /// here, and the base runs for every property.
        /// </summary>
        public override void TruncateSaveOrUpdate(string propertyName, object[] fields, int idx)
        {
            if (propertyName == "tablename")
            {
                fields[idx] = tablename?.Truncate(32);
            }
            else if (propertyName == "descr")
            {
                fields[idx] = descr?.Truncate(1024);
            }
            else if (propertyName == "appver")
            {
                fields[idx] = appver?.Truncate(32);
            }

            base.TruncateSaveOrUpdate(propertyName, fields, idx);
        }

        /// <summary>
        /// String names of mapped properties, used in criteria and eager-load lists. EagerLoad
        /// checks childsyncs from here.
        /// </summary>
        public class Properties
        {
            public const string id = "id";
            public const string roottype = "roottype";
            public const string type = "type";
            public const string status = "status";
            public const string exstatus = "exstatus";
            public const string tablename = "tablename";
            public const string entityid = "entityid";
            public const string descr = "descr";
            public const string appver = "appver";
            public const string node_uuid = "node_uuid";
            public const string fromsiteid = "fromsiteid";
            public const string tositeid = "tositeid";
            public const string fromsite = "fromsite";
            public const string tosite = "tosite";
            public const string parentsync = "parentsync";
            public const string childsyncs = "childsyncs";
        }

        /// <summary>
        /// Strictly greater than DbVars.SitePriority. For example, a message priority of 5 against
        /// a site priority of 3 gives true, and equal values give false. With no message
        /// MsgPriority is 0, so the result is true only when SitePriority is negative.
        /// </summary>
        public virtual bool HasHigherPriority()
        {
            return MsgPriority > DbVars.SitePriority;
        }

        /// <summary>
        /// Always adds the parent and both sites when the default eager condition holds. The child
        /// collection is joined only when "*" or childsyncs is requested.
        /// </summary>
        public override bool EagerLoad(IQueryOver<Syncs, Syncs> cri, bool isTransformToRoot, params string[] eagerProperties)
        {
            if (eagerProperties.IsEagerProperty())
            {
                cri.Fetch(SelectMode.Fetch, s => s.parentsync)
                .Fetch(SelectMode.Fetch, s => s.fromsite)
                .Fetch(SelectMode.Fetch, s => s.tosite);
            }

            if (eagerProperties.IsEagerProperty("*", Properties.childsyncs))
            {
                // A joined collection fetch returns one root row per child, so a parent with three
                // children would come back three times. Root transformation is therefore forced on
                // whenever children are fetched.
                isTransformToRoot = true;
                cri.Fetch(SelectMode.Fetch, s => s.childsyncs);
            }

            return base.EagerLoad(cri, isTransformToRoot, eagerProperties);
        }

        /// <summary>
        /// Each filter becomes null when its argument is null. isParent null therefore applies no
        /// parent filter, true keeps top-level rows and false keeps children. Results are ordered
        /// by idx.
        /// </summary>
        public static IList<Syncs> List(DbScope dbScope, bool? isParent, Syncs.SyncRootType? syncRootType, Syncs.SyncStatus? syncStatus, params string[] eagerProperties)
        {
            return Syncs.ListWhereX(dbScope, false, null, new List<Expression<Func<Syncs, bool>>>
            {
                isParent == true ? (s => s.parentsync == null) : null,
                isParent == false ? (s => s.parentsync != null) : null,
                syncRootType != null ? (s => s.roottype == (int)syncRootType.Value) : null,
                syncStatus != null ? (s => s.status == (int)syncStatus.Value) : null,
            },
            s => s.idx, null, true, null, null, null, false, eagerProperties);
        }

        /// <summary>
        /// Search filters for the second List overload. A null field means that filter is not
        /// applied, and maxResults comes from BaseSearchOptions.
        /// </summary>
        public class SearchOptions : BaseSearchOptions
        {
            public Syncs parentSync = null;
            public SyncRootType? rootType = null;
        }

        public static IList<Syncs> List(DbScope dbScope, SearchOptions opt, int? timeoutSeconds = null)
        {
            // Works in a new DbScope built from the caller's, so the query runs inside that
            // derived scope.
            dbScope = new DbScope(dbScope);
            return dbScope.RunBody((dbs) =>
            {
                var q = dbs.QueryOver<Syncs>(timeoutSeconds);

                if (opt.parentSync != null)
                {
                    // Compares the association with the given entity, which selects the direct
                    // children of that sync only.
                    q.Where(s => s.parentsync == opt.parentSync);
                }

                if (opt.rootType != null)
                {
                    q.Where(s => s.roottype == (int)opt.rootType);
                }

                if (opt.maxResults != null)
                {
                    // QueryOver puts the limit into the final SQL together with ORDER BY, so
                    // maxResults 50 gives the 50 rows with the lowest idx, not 50 arbitrary rows.
                    q.Take((int)opt.maxResults);
                }

                return q.EagerLoad().OrderBy(s => s.idx).Asc.List();
            }, typeof(Syncs));
        }

        /// <summary>
        /// Raw SQL delete inside a transaction. It removes rows of the given root type whose status
        /// is not Pending and whose created time is before the scope's CreatedUTC minus daysAgo.
        /// With a scope time T and the default of 14, rows created before T minus 14 days go,
        /// whether Finished or Duplicate. Returns true whenever the statement runs without
        /// throwing.
        /// </summary>
        public static bool DeleteDeprecatedFinished(DbScope dbScope, SyncRootType rootType, int daysAgo = 14)
        {
            dbScope = new DbScope(dbScope);
            return dbScope.RunBodyTransaction((dbs) =>
            {
                // The table name comes from the static TableName, and all three values are bound
                // as parameters.
                var crit = dbs.CreateSQLQuery($"DELETE FROM {TableName} WHERE roottype = :srtype AND status != :sstatus AND created < :sdate", null);
                crit.SetParameter("srtype", (int)rootType);
                // Compared with != in the SQL, so every non-pending status qualifies, including
                // codes with no enum member.
                crit.SetParameter("sstatus", (int)SyncStatus.Pending);

                // daysAgo 0 uses the scope time itself as the cutoff, and a negative value moves
                // the cutoff into the future.
                crit.SetParameter("sdate", dbs.CreatedUTC.AddDays(-daysAgo));
                
                crit.ExecuteUpdate();
                return true;
            }, typeof(Syncs));
        }

        /// <summary>
        /// Two syncs count as duplicates when root type, status, type, table name and entity id all
        /// match. Id, description, app version, sites and parent are ignored. A Pending and a
        /// Finished sync for the same entity are not duplicates because status is compared. A null
        /// nextSync throws.
        /// </summary>
        public virtual bool IsDuplicate(Syncs nextSync)
        {
            // String == is ordinal and case-sensitive, and Guid? equality is true for two nulls,
            // so two syncs without an entity id can match.
            if (this.roottype == nextSync.roottype
                && this.status == nextSync.status
                && this.type == nextSync.type
                && this.tablename == nextSync.tablename
                && this.entityid == nextSync.entityid)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Routes an incoming sync to the HandleSync of the entity type whose TableName equals
        /// sync.tablename exactly. Twenty-two tables are handled here. The eight extra tables that
        /// EntitiesToJsonByTableName serializes (Eods through OutPayments) are not handled in this
        /// direction.
        /// </summary>
        public static DbRR JsonToEntitiesByTableName(Syncs sync)
        {
            if (sync.tablename == Sites.TableName)
            {
                return Sites.HandleSync(sync);
            }
            else if (sync.tablename == Companies.TableName)
            {
                return Companies.HandleSync(sync);
            }
            else if (sync.tablename == Customers.TableName)
            {
                return Customers.HandleSync(sync);
            }
            else if (sync.tablename == PriceLevels.TableName)
            {
                return PriceLevels.HandleSync(sync);
            }
            else if (sync.tablename == DisplayGroups.TableName)
            {
                return DisplayGroups.HandleSync(sync);
            }
            else if (sync.tablename == Articles.TableName)
            {
                return Articles.HandleSync(sync);
            }
            else if (sync.tablename == Groups.TableName)
            {
                return Groups.HandleSync(sync);
            }
            else if (sync.tablename == Departments.TableName)
            {
                return Departments.HandleSync(sync);
            }
            else if (sync.tablename == OrderStates.TableName)
            {
                return OrderStates.HandleSync(sync);
            }
            else if (sync.tablename == DevGroups.TableName)
            {
                return DevGroups.HandleSync(sync);
            }
            else if (sync.tablename == Menus.TableName)
            {
                return Menus.HandleSync(sync);
            }
            else if (sync.tablename == ModifTemplates.TableName)
            {
                return ModifTemplates.HandleSync(sync);
            }
            else if (sync.tablename == ModifActions.TableName)
            {
                return ModifActions.HandleSync(sync);
            }
            else if (sync.tablename == Periods.TableName)
            {
                return Periods.HandleSync(sync);
            }
            else if (sync.tablename == Recipes.TableName)
            {
                return Recipes.HandleSync(sync);
            }
            else if (sync.tablename == Images.TableName)
            {
                return Images.HandleSync(sync);
            }
            else if (sync.tablename == ImageLibs.TableName)
            {
                return ImageLibs.HandleSync(sync);
            }
            else if (sync.tablename == SecProfiles.TableName)
            {
                return SecProfiles.HandleSync(sync);
            }
            else if (sync.tablename == Currencies.TableName)
            {
                return Currencies.HandleSync(sync);
            }
            else if (sync.tablename == Users.TableName)
            {
                return Users.HandleSync(sync);
            }
            else if (sync.tablename == UserJobs.TableName)
            {
                return UserJobs.HandleSync(sync);
            }
            else if (sync.tablename == Desks.TableName)
            {
                return Desks.HandleSync(sync);
            }

            // No table matched, so null is returned and nothing is handled.
            return null;
        }

        /// <summary>
        /// Serializes the entities with the given ids from one table, loading each with all eager
        /// properties ("*"). A null or empty ids gives null. Exactly one id gives a single JSON
        /// object, or null if it is not found. Two or more ids give the whole list. For example,
        /// ids [a] gives an object, while [a, b] gives a list even if only a exists.
        /// </summary>
        public static string EntitiesToJsonByTableName(DbScope dbScope = null, SyncRootType? rootType = null, string tableName = null, params Guid[] ids)
        {
            if (ids.IsNOE()) return null;
            // Decides the output shape up front from the number of ids asked for, not from how
            // many rows come back.
            var idOne = ids.Length == 1;

            if (tableName == Sites.TableName)
            {
                // Every branch below follows this same pattern and differs only in the entity
                // type, except UserJobs, which also asks for its appsetts.
                var d = Sites.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                // FirstOrDefaultNullSafe covers a null or empty result, which then yields null
                // instead of JSON.
                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Companies.TableName)
            {
                var d = Companies.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Customers.TableName)
            {
                var d = Customers.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == PriceLevels.TableName)
            {
                var d = PriceLevels.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == DisplayGroups.TableName)
            {
                var d = DisplayGroups.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Articles.TableName)
            {
                var d = Articles.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Groups.TableName)
            {
                var d = Groups.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Departments.TableName)
            {
                var d = Departments.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == OrderStates.TableName)
            {
                var d = OrderStates.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == DevGroups.TableName)
            {
                var d = DevGroups.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Menus.TableName)
            {
                var d = Menus.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == ModifTemplates.TableName)
            {
                var d = ModifTemplates.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == ModifActions.TableName)
            {
                var d = ModifActions.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Periods.TableName)
            {
                var d = Periods.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Recipes.TableName)
            {
                var d = Recipes.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Images.TableName)
            {
                var d = Images.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == ImageLibs.TableName)
            {
                var d = ImageLibs.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == SecProfiles.TableName)
            {
                var d = SecProfiles.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Currencies.TableName)
            {
                var d = Currencies.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Users.TableName)
            {
                var d = Users.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == UserJobs.TableName)
            {
                // Besides "*", also eagerly loads appsetts so that the serialized user jobs
                // include them.
                var d = UserJobs.ListEntitiesForSync(dbScope, rootType, ids, "*", "appsetts");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Desks.TableName)
            {
                var d = Desks.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Eods.TableName)
            {
                var d = Eods.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Clockins.TableName)
            {
                var d = Clockins.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Sessions.TableName)
            {
                var d = Sessions.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Receipts.TableName)
            {
                var d = Receipts.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == SecLogs.TableName)
            {
                var d = SecLogs.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == Cashups.TableName)
            {
                var d = Cashups.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == OutOrders.TableName)
            {
                var d = OutOrders.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }
            else if (tableName == OutPayments.TableName)
            {
                var d = OutPayments.ListEntitiesForSync(dbScope, rootType, ids, "*");
                if (!idOne)
                {
                    return EntityHelper.ToJsonV1(d, rootType);
                }

                var dOne = d.FirstOrDefaultNullSafe();
                if (dOne == null) return null;

                return EntityHelper.ToJsonV1(dOne, rootType);
            }

            // A table name with no branch gives null, the same as an empty id list.
            return null;
        }
    }
}
