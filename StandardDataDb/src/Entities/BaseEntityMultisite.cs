/*
 * Applies multisite synchronization to entities of type T. HandleSync receives a Syncs record and,
 * inside one multisite transaction, deletes, creates/updates or reads the matching local entity.
 * It then stores any unknown sites and saves the sync itself as finished and received. The root
 * sync methods wrap the ordinary Save, Update and Delete calls with overridable PreSync/PostSync
 * hooks, in the order PreSyncSaveOrUpdate, PreSyncSave or PreSyncUpdate, the base call,
 * PostSyncSave or PostSyncUpdate, then PostSyncSaveOrUpdate. AfterSync* runs outside the
 * transaction and only when the result is ok. Entities can also be addressed by a URL-shaped text
 * that joins the table name with the id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using NHibernate;
using NHibernate.Criterion;
using Newtonsoft.Json;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb.Entities
{
    /// <summary>
    /// Multisite synchronization of entities: identifying entities by url id, applying received syncs
    /// (create, update, delete and get) to the local site and saving the sync records.
    /// </summary>
    public partial class BaseEntity<T> : RawBaseEntity where T : BaseEntity<T>
    {
        public static T GetByUrlEntityId(DbScope dbScope, String url, params string[] eagerProperties)
        {
            try
            {
                // A text that cannot be parsed yields null here, so no query is run.
                var id = UrlEntityId2Guid(url);
                // Get excludes deleted rows, so a URL pointing at a soft-deleted entity also
                // returns null.
                return id == null ? null : Get(dbScope, id.Value, eagerProperties);
            }
            catch (Exception ex)
            {
                // Any exception is traced and turned into a null result instead of propagating.
                TraceHelper.Ex(ex, typeof(T), false, false);
                return null;
            }
        }
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string urlEntityId
        {
            get
            {
                return $"http://{BaseEntity<T>.TableName}.{this.id:N}/";
            }
        }

        public static Guid? UrlEntityId2Guid(String url)
        {
            try
            {
                if (StrHelper.IsNOE(url))
                    return null;

                // Strips this table's prefix and the trailing slash, so only the hex id should
                // remain; leftover text, such as another table's prefix, makes the parse below
                // fail.
                url = StrHelper.TrimEnd(StrHelper.TrimStart(url, $"http://{BaseEntity<T>.TableName}."), "/");

                // TryParseExact with "N" accepts only 32 hex digits, so hyphenated or braced ids
                // return null rather than a Guid.
                return Guid.TryParseExact(url, "N", out Guid id) ? (Guid?)id : null;
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(T), false, false);
                return null;
            }
        }

        /// <summary>
        /// Guard flag: SaveSync, UpdateSync and DeleteSync set it on their first call, and any
        /// later call on the same instance returns null without touching the database.
        /// </summary>
        [IgnoreDataMember, JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        protected virtual bool IsHandledSync { get; set; }
        /// <summary>
        /// Is informed when parent triggered sync for current entity.
        /// </summary>
        [IgnoreDataMember, JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual Syncs.SyncRootType? SerializationRootType { get; set; }
        /// <summary>
        /// Loads the entities (including deleted ones) with the given ids.
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="rootType"></param>
        /// <param name="ids"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        public static List<T> ListEntitiesForSync(DbScope dbScope, Syncs.SyncRootType? rootType, Guid[] ids, params string[] eagerProperties)
        {
            // Wraps the caller's scope, so the lookups run as a non-multisite scope nested in it.
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                // All futures are created before any Value is read, so NHibernate can send the
                // pending queries together; Guid.Empty ids give null futures and missing rows give
                // null values, and both are filtered out. Deleted rows are included.
                return ids.Select(id => BaseEntity<T>.GetFutureIncDeleted(dbs, id, eagerProperties))
                    .ToList()
                    .Where(f => f != null)
                    .Select(f => f.Value)
                    .ToList()
                    .Where(e => e != null)
                    .ToList();
            }, typeof(T));
        }
        public virtual bool IsMultisiteSendOrRecv(DbScope dbScope)
        {
            // Default lets every instance take part; overrides can exclude an instance both from
            // creating outgoing syncs in PostSave/PostUpdate/PostDelete and from applying received
            // multisite syncs.
            return true;
        }

        /// <summary>
        /// Applies a received sync to the local site and saves it as finished.
        /// </summary>
        /// <param name="sync"></param>
        /// <returns>Return null if not for handling table</returns>
        public static DbRR HandleSync(Syncs sync)
        {
            // A fresh scope flagged as multisite, not tied to any caller scope.
            DbScope dbScope = new DbScope((DbScope)null, true /*Is Multisite*/);

            return dbScope.RunBodyTransaction(dbs =>
            {
                DbRR ret = null;

                if (sync.IsTypeDeleteEntity)
                {
                    // A delete without an entity id counts as OK, so the sync is still stored as
                    // finished.
                    if (!sync.entityid.HasValue)
                        ret = new DbRR(null, "No Entity ID [message ignored]", DbRR.DbResult.OK);
                    else
                    {
                        // Includes deleted rows, so a delete for an already soft-deleted entity
                        // still reaches DeleteSync; if nothing is found, ret stays null.
                        var localEnt = BaseEntity<T>.GetIncDeleted(dbs, sync.entityid.Value);
                        if (localEnt != null)
                        {
                            // Set before deleting so the hooks can see which root type triggered
                            // the sync.
                            localEnt.SerializationRootType = sync.roottypeEnum;
                            if (!sync.IsRootTypeMultisite || localEnt.IsMultisiteSendOrRecv(dbs))
                                ret = localEnt.DeleteSync(dbs, sync);
                        }
                    }
                }
                else if (sync.IsTypeUpdateEntity || sync.IsTypeCreateEntity)
                {
                    if (StrHelper.IsNOE(sync.EntityJSON))
                        ret = new DbRR(null, "No Entity JSON Data [message ignored]", DbRR.DbResult.OK);
                    else
                    {
                        // The JSON may hold one entity or a list; both become a list.
                        List<T> remoteEntList = EntityHelper.FromJsonV1SingleOrList<T>(sync.EntityJSON, sync.roottypeEnum);
                        if (LinqHelper.IsNOE(remoteEntList))
                            ret = new DbRR(null, "No Entity to deserialize", DbRR.DbResult.ERROR_INVALID);
                        else
                        {
                            List<DbRR> dbrrlist = new List<DbRR>();

                            // Child sync records are built only when several entities arrived and
                            // childsyncs is already initialized; each gets this sync's root type,
                            // kind, status and table plus its own id and name, with this sync as
                            // parent.
                            bool treeSync = remoteEntList.Count > 1 && EntityHelper.IsInit(sync.childsyncs);
                            foreach (var entRemote in remoteEntList)
                            {
                                if (!sync.IsRootTypeMultisite || entRemote.IsMultisiteSendOrRecv(dbs))
                                {
                                    // Chooses insert or update per entity by checking local
                                    // existence, deleted rows included.
                                    DbRR dbrr = entRemote.SaveOrUpdateRootSync(dbs, sync);
                                    dbrrlist.Add(dbrr);
                                    if (treeSync)
                                        sync.childsyncs.Add(new Syncs(sync.roottypeEnum, sync.typeEnum, sync.statusEnum, sync.tablename, entRemote.id, entRemote.name)
                                        { parentsync = sync });
                                }
                            }
                            // The overall result is OK; each entity's own result travels in the
                            // inner list.
                            ret = new DbRR(null, null, DbRR.DbResult.OK, dbrrlist);
                        }
                    }
                }
                else if (sync.IsTypeGetEntity)
                {
                    if (!sync.entityid.HasValue)
                        ret = new DbRR(null, "No Entity ID [message ignored]", DbRR.DbResult.OK);
                    else
                    {
                        // "*" eager loads every lazy association before the entity is serialized
                        // into the sync's JSON.
                        var localEnt = BaseEntity<T>.GetIncDeleted(dbs, sync.entityid.Value, "*");
                        if (localEnt != null)
                            sync.EntityJSON = EntityHelper.ToJsonV1<T>(localEnt, sync.roottypeEnum);
                        // A missing entity gives ERROR_NOT_FOUND, which also skips storing the
                        // sites and the sync below.
                        ret = new DbRR(localEnt, null, localEnt == null ? DbRR.DbResult.ERROR_NOT_FOUND : DbRR.DbResult.OK, localEnt);
                    }
                }

                // Save Sites
                if (DbRRHelper.IsOk(ret))
                {
                    // Sites referenced by the sync are saved only when no local row, deleted or
                    // not, has their id; a failing fromsite save skips the tosite save.
                    if (EntityHelper.IsInit(sync.fromsite) && !BaseEntity<Sites>.IsExistById(dbs, sync.fromsite.id, true))
                        ret = sync.fromsite.SaveSync(dbs, sync);

                    if (DbRRHelper.IsOk(ret) && EntityHelper.IsInit(sync.tosite) && !BaseEntity<Sites>.IsExistById(dbs, sync.tosite.id, true))
                        ret = sync.tosite.SaveSync(dbs, sync);
                }

                if (DbRRHelper.IsOk(ret))
                {
                    // Clearing the id makes SaveSync pass no id to Save, so the sync is stored as
                    // a new local row with a generated id.
                    sync.ZeroId(true);
                    sync.statusEnum = Syncs.SyncStatus.Finished;
                    sync.exstatusEnum = Syncs.SyncExStatus.Received;
                    // The result is ignored, so a failure here does not change ret.
                    sync.SaveSync(dbs, sync); // ignore DbRR here

                    if (EntityHelper.IsInitNotEmpty(sync.childsyncs))
                    {
                        // Children are marked finished and saved with the parent sync as context.
                        foreach (var childSync in sync.childsyncs)
                        {
                            childSync.statusEnum = Syncs.SyncStatus.Finished;
                            childSync.exstatusEnum = Syncs.SyncExStatus.Received;
                            childSync.SaveSync(dbs, sync);
                        }
                    }
                }
                return ret;
            },
            typeof(T), false, null,
            ex => new DbRR(null, ex.ToString(), DbRR.DbResult.ERROR_DB));

        }
        #region Multisite Sync Entity - Root Methods
        public virtual DbRR SaveOrUpdateRootSync(DbScope dbScope, Syncs sync)
        {
            // A soft-deleted local row counts as existing, so it is updated rather than inserted
            // again.
            if (!BaseEntity<T>.IsExistById(dbScope, this.id, true))
                return SaveSync(dbScope, sync);
            else
                return UpdateSync(dbScope, sync);
        }
        /// <summary>
        /// If this.id is defined then REPLACE the id with assigned id
        /// </summary>
        public virtual DbRR SaveSync(DbScope dbScope, Syncs sync)
        {
            if (IsHandledSync)
                return null;
            else
                IsHandledSync = true;

            return SaveSync(dbScope, this, sync);
        }

        /// <summary>
        /// If ent.id is defined then REPLACE the id with assigned id
        /// </summary>
        private static DbRR SaveSync(DbScope dbScope, BaseEntity<T> ent, Syncs sync)
        {
            // The nested scope is flagged multisite, and Save below opens its own transaction
            // inside it.
            dbScope = new DbScope(dbScope, /*isMultisite*/true);
            DbRR ret = dbScope.RunBodyTransaction(dbs =>
            {
                DbRR retValue = null;

                // Each step runs only if the previous one returned an ok result; the first failing
                // result is returned.
                if (DbRRHelper.IsOk(retValue = ent.PreSyncSaveOrUpdate(dbs, sync)))
                    if (DbRRHelper.IsOk(retValue = ent.PreSyncSave(dbs, sync)))
                        if (DbRRHelper.IsOk(retValue = ent.Save(dbs, true, ent.id == Guid.Empty ? (Guid?)null : ent.id)))
                        {
                            ent.PostSyncSave(dbs, sync);
                            ent.PostSyncSaveOrUpdate(dbs, sync);
                        }
                return retValue;
            },
            typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));

            // Runs with the outer scope after the transaction has finished, and only on success.
            if (DbRRHelper.IsOk(ret))
                ent.AfterSyncSaveOrUpdate(dbScope, sync);

            return ret;
        }

        public virtual DbRR UpdateSync(DbScope dbScope, Syncs sync)
        {
            if (IsHandledSync)
                return null;
            else
                IsHandledSync = true;

            return UpdateSync(dbScope, this, sync);
        }

        private static DbRR UpdateSync(DbScope dbScope, BaseEntity<T> ent, Syncs sync)
        {
            dbScope = new DbScope(dbScope, /*isMultisite*/true);
            DbRR ret = dbScope.RunBodyTransaction(dbs =>
            {
                DbRR retValue = null;

                if (DbRRHelper.IsOk(retValue = ent.PreSyncSaveOrUpdate(dbs, sync)))
                    if (DbRRHelper.IsOk(retValue = ent.PreSyncUpdate(dbs, sync)))
                        if (DbRRHelper.IsOk(retValue = ent.Update(dbs, true)))
                        {
                            ent.PostSyncUpdate(dbs, sync);
                            ent.PostSyncSaveOrUpdate(dbs, sync);
                        }
                return retValue;
            },
            typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));

            if (DbRRHelper.IsOk(ret))
                ent.AfterSyncSaveOrUpdate(dbScope, sync);

            return ret;
        }

        public virtual DbRR DeleteSync(DbScope dbScope, Syncs sync)
        {
            if (IsHandledSync)
                return null;
            else
                IsHandledSync = true;

            return DeleteSync(dbScope, this, sync);
        }

        private static DbRR DeleteSync(DbScope dbScope, BaseEntity<T> ent, Syncs sync)
        {
            dbScope = new DbScope(dbScope, /*isMultisite*/true);
            DbRR ret = dbScope.RunBodyTransaction(dbs =>
            {
                DbRR retValue = null;

                if (DbRRHelper.IsOk(retValue = ent.PreSyncDelete(dbs, sync)))
                    if (DbRRHelper.IsOk(retValue = ent.Delete(dbs, true)))
                        ent.PostSyncDelete(dbs, sync);

                return retValue;
            },
            typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));

            if (DbRRHelper.IsOk(ret))
                ent.AfterSyncDelete(dbScope, sync);

            return ret;
        }

        #endregion

        #region Multisite Sync Entity - OVERRIDES
        #region PreSync
        /// <summary>
        /// PreSync hooks run inside the transaction; returning a failed result cancels the sync
        /// operation and becomes its result.
        /// </summary>
        public virtual DbRR PreSyncSave(DbScope dbScope, Syncs sync)
        {
            return null;
        }

        public virtual DbRR PreSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
            return null;
        }

        public virtual DbRR PreSyncUpdate(DbScope dbScope, Syncs sync)
        {
            return null;
        }

        public virtual DbRR PreSyncDelete(DbScope dbScope, Syncs sync)
        {
            return null;
        }
        #endregion

        #region PostSync
        /// <summary>
        /// PostSync hooks run inside the transaction after the base Save/Update has succeeded.
        /// </summary>
        public virtual void PostSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
        }

        public virtual void PostSyncUpdate(DbScope dbScope, Syncs sync)
        {
        }

        public virtual void PostSyncSave(DbScope dbScope, Syncs sync)
        {
        }
        /// <summary>
        /// Post Save or Update
        /// </summary>
        public virtual void AfterSyncSaveOrUpdate(DbScope dbScope, Syncs sync)
        {
        }

        public virtual void PostSyncDelete(DbScope dbScope, Syncs sync)
        {
        }
        /// <summary>
        /// Post Delete
        /// </summary>
        public virtual void AfterSyncDelete(DbScope dbScope, Syncs sync)
        {
        }
        #endregion

        #endregion

    }
}
