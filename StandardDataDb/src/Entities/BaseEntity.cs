using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using Newtonsoft.Json;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using Expression = System.Linq.Expressions.Expression;

namespace StandardDataDb.Entities
{
    public partial class BaseEntity<T> : RawBaseEntity, System.Text.Json.Serialization.IJsonOnSerializing where T : BaseEntity<T>
    {
        #region Variables ... Consts
        internal const Expression<Func<T, bool>> NullExpr = null;
        #endregion

        #region Variables ... Statics
        public static string TableName = null;
        public static string[] VidTableNames = null;
        public static string ClassName = null;
        public static DbFactory.EntityValueType EntityType = DbFactory.EntityValueType.NotSet;
        public static bool SoftDelete = false;
        //
        // Data Sync
        public static bool DataSync = false;
        public static CacheVid LastRemoteVid = new CacheVid(-255, Guid.Empty);
        #endregion

        #region Variables ... Not stored
        internal static T Ent = null;
        #endregion

        #region Generics
        //
        // Entity type
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual DbFactory.EntityValueType EntEntityType => BaseEntity<T>.EntityType;
        //
        // Table name
        [JsonIgnore, System.Text.Json.Serialization.JsonIgnore]
        public virtual string EntTableName => BaseEntity<T>.TableName;
        #endregion

        #region Multisite
        //
        /// <summary>
        /// Save latest Last Vid from remotes in the static cache.
        /// Call this to refresh the latest Vid when you request remote updates.
        /// </summary>
        public static CacheVid RefreshLastRemoteVid(DbScope dbScope)
        {
            return LastRemoteVid.Update(DbFactory.GetTableVid(dbScope, BaseEntity<T>.VidTableNames), DbVars.CurrentCfgId);
        }
        #endregion
        #region Copy

        public virtual T ShallowCopy()
        {
            return (T)this.MemberwiseClone();
        }

        /// <summary> No Id </summary>
        public virtual T ShallowCopyNoId()
        {
            var entNew = ShallowCopy();
            entNew.id = Guid.Empty;
            return entNew;
        }

        /// <summary> No Id, no cached</summary>
        public virtual T ManualCopyNoId()
        {
            throw new Exception("Method not implemented");
        }

        public virtual void ZeroId(bool recursive = false)
        {
            this.id = Guid.Empty;
        }
        #endregion

        #region Pre/Post Queries

        /// <summary> Return null (or an ok result) if the operation is ok,
        /// OR a failed result if the operation needs to be cancelled, with the reason.
        /// This is useful when you need to modify the model before saving.
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="propertyName">Used for fields (e.g. displayWeight) [Null for main entity properties]</param>
        /// <param name="formattedValue">Used for fields</param>
        public virtual DbRR ValidateSaveOrUpdate(DbScope dbScope, String propertyName, Object formattedValue)
        {
            return null;
        }

        public virtual DbRR ValidateDelete(DbScope dbScope)
        {
            return null;
        }

        public virtual DbRR PreSave(DbScope dbScope)
        {
            PreSaveActions(dbScope);

            var iqs = PreSaveQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    iq.ExecuteUpdate();

            return null;
        }
        public virtual async Task<DbRR> PreSaveAsync(DbScope dbScope)
        {
            PreSaveActions(dbScope);

            var iqs = PreSaveQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    await iq.ExecuteUpdateAsync();

            return null;
        }

        public virtual void PreSaveActions(DbScope dbScope)
        {

        }

        public virtual IList<IQuery> PreSaveQueries(DbScope dbScope)
        {
            return null;
        }

        public virtual DbRR PreSaveOrUpdate(DbScope dbScope)
        {
            PreSaveOrUpdateActions(dbScope);

            var iqs = PreSaveOrUpdateQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    iq.ExecuteUpdate();

            return null;
        }
        public virtual async Task<DbRR> PreSaveOrUpdateAsync(DbScope dbScope)
        {
            PreSaveOrUpdateActions(dbScope);

            var iqs = PreSaveOrUpdateQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    await iq.ExecuteUpdateAsync();

            return null;
        }

        public virtual void PreSaveOrUpdateActions(DbScope dbScope)
        {

        }

        public virtual IList<IQuery> PreSaveOrUpdateQueries(DbScope dbScope)
        {
            return null;
        }

        public virtual DbRR PreUpdate(DbScope dbScope)
        {
            PreUpdateActions(dbScope);

            var iqs = PreUpdateQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    iq.ExecuteUpdate();

            return null;
        }
        public virtual async Task<DbRR> PreUpdateAsync(DbScope dbScope)
        {
            PreUpdateActions(dbScope);

            var iqs = PreUpdateQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    await iq.ExecuteUpdateAsync();

            return null;
        }

        public virtual void PreUpdateActions(DbScope dbScope)
        {

        }

        public virtual IList<IQuery> PreUpdateQueries(DbScope dbScope)
        {
            return null;
        }

        public virtual void PostSaveOrUpdate(DbScope dbScope)
        {
            PostSaveOrUpdateActions(dbScope);

            var iqs = PostSaveOrUpdateQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    iq.ExecuteUpdate();
        }
        public virtual async Task PostSaveOrUpdateAsync(DbScope dbScope)
        {
            PostSaveOrUpdateActions(dbScope);

            var iqs = PostSaveOrUpdateQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    await iq.ExecuteUpdateAsync();
        }

        public virtual void PostSaveOrUpdateActions(DbScope dbScope)
        {

        }

        public virtual IList<IQuery> PostSaveOrUpdateQueries(DbScope dbScope)
        {
            return null;
        }

        public virtual void PostUpdate(DbScope dbScope)
        {
            // ********* Multisite sync
            if (DataSync && DbScope.IsSync(dbScope) &&
                AppSetts.IsMultisiteEnabledAndConfigured(BaseEntity<T>.TableName) &&
                AppSetts.IsMultisiteTableSend(BaseEntity<T>.TableName) &&
                this.IsMultisiteSendOrRecv(dbScope))
                PostUpdate_CreateSync(dbScope);

            PostUpdateActions(dbScope);

            var iqs = PostUpdateQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    iq.ExecuteUpdate();
        }
        public virtual async Task PostUpdateAsync(DbScope dbScope)
        {
            // ********* Multisite sync
            if (DataSync && DbScope.IsSync(dbScope) &&
                AppSetts.IsMultisiteEnabledAndConfigured(BaseEntity<T>.TableName) &&
                AppSetts.IsMultisiteTableSend(BaseEntity<T>.TableName) &&
                this.IsMultisiteSendOrRecv(dbScope))
                await PostUpdate_CreateSyncAsync(dbScope);

            PostUpdateActions(dbScope);

            var iqs = PostUpdateQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    await iq.ExecuteUpdateAsync();
        }
        public virtual void PostUpdateActions(DbScope dbScope)
        {

        }

        public virtual IList<IQuery> PostUpdateQueries(DbScope dbScope)
        {
            return null;
        }

        /// <summary>
        /// Can be overriden
        /// </summary>
        public virtual void PostUpdate_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.UpdateEntity, Syncs.SyncStatus.Pending, BaseEntity<T>.TableName,
                this.id, overrideDescr ?? this.name) // save for all remote sites
                .Save(dbScope);
        }
        public virtual async Task PostUpdate_CreateSyncAsync(DbScope dbScope, string overrideDescr = null)
        {
            await new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.UpdateEntity, Syncs.SyncStatus.Pending, BaseEntity<T>.TableName,
                this.id, overrideDescr ?? this.name) // save for all remote sites
                .SaveAsync(dbScope);
        }

        public virtual void PostSave(DbScope dbScope)
        {
            // ********* Multisite sync
            if (DataSync && DbScope.IsSync(dbScope) &&
                AppSetts.IsMultisiteEnabledAndConfigured(BaseEntity<T>.TableName) &&
                AppSetts.IsMultisiteTableSend(BaseEntity<T>.TableName) &&
                this.IsMultisiteSendOrRecv(dbScope))
                PostSave_CreateSync(dbScope);

            PostSaveActions(dbScope);

            var iqs = PostSaveQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    iq.ExecuteUpdate();
        }
        public virtual async Task PostSaveAsync(DbScope dbScope)
        {
            // ********* Multisite sync
            if (DataSync && DbScope.IsSync(dbScope) &&
                AppSetts.IsMultisiteEnabledAndConfigured(BaseEntity<T>.TableName) &&
                AppSetts.IsMultisiteTableSend(BaseEntity<T>.TableName) &&
                this.IsMultisiteSendOrRecv(dbScope))
                await PostSave_CreateSyncAsync(dbScope);

            PostSaveActions(dbScope);

            var iqs = PostSaveQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    await iq.ExecuteUpdateAsync();
        }
        public virtual void PostSaveActions(DbScope dbScope)
        {

        }

        public virtual IList<IQuery> PostSaveQueries(DbScope dbScope)
        {
            return null;
        }

        /// <summary>
        /// Can be overriden
        /// </summary>
        public virtual void PostSave_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.CreateEntity, Syncs.SyncStatus.Pending, BaseEntity<T>.TableName,
                this.id, overrideDescr ?? this.name) // save for all remote sites
                .Save(dbScope);
        }
        public virtual async Task PostSave_CreateSyncAsync(DbScope dbScope, string overrideDescr = null)
        {
            await new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.CreateEntity, Syncs.SyncStatus.Pending, BaseEntity<T>.TableName,
                this.id, overrideDescr ?? this.name) // save for all remote sites
                .SaveAsync(dbScope);
        }


        public static event Action<T, DbScope> OnAfterSaveOrUpdateEvent;

        /// <summary>
        /// Post Save or Update
        /// </summary>
        public virtual void AfterSaveOrUpdate(DbScope dbScope)
        {
            BaseEntity<T>.OnAfterSaveOrUpdateEvent?.Invoke(this as T, dbScope);
        }

        public virtual DbRR PreDelete(DbScope dbScope)
        {
            PreDeleteActions(dbScope);

            var iqs = PreDeleteQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    iq.ExecuteUpdate();

            return null;
        }
        public virtual async Task<DbRR> PreDeleteAsync(DbScope dbScope)
        {
            PreDeleteActions(dbScope);

            var iqs = PreDeleteQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    await iq.ExecuteUpdateAsync();

            return null;
        }

        public virtual void PreDeleteActions(DbScope dbScope)
        {

        }

        public virtual IList<IQuery> PreDeleteQueries(DbScope dbScope)
        {
            return null;
        }

        public virtual void PostDelete(DbScope dbScope)
        {
            // ********* Multisite sync
            if (DataSync && DbScope.IsSync(dbScope) &&
                AppSetts.IsMultisiteEnabledAndConfigured(BaseEntity<T>.TableName) &&
                AppSetts.IsMultisiteTableSend(BaseEntity<T>.TableName) &&
                this.IsMultisiteSendOrRecv(dbScope))
                PostDelete_CreateSync(dbScope);

            PostDeleteActions(dbScope);

            var iqs = PostDeleteQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    iq.ExecuteUpdate();
        }
        public virtual async Task PostDeleteAsync(DbScope dbScope)
        {
            // ********* Multisite sync
            if (DataSync && DbScope.IsSync(dbScope) &&
                AppSetts.IsMultisiteEnabledAndConfigured(BaseEntity<T>.TableName) &&
                AppSetts.IsMultisiteTableSend(BaseEntity<T>.TableName) &&
                this.IsMultisiteSendOrRecv(dbScope))
                await PostDelete_CreateSyncAsync(dbScope);

            PostDeleteActions(dbScope);

            var iqs = PostDeleteQueries(dbScope);
            if (iqs != null)
                foreach (var iq in iqs)
                    await iq.ExecuteUpdateAsync();
        }

        public virtual void PostDeleteActions(DbScope dbScope)
        {

        }

        public virtual IList<IQuery> PostDeleteQueries(DbScope dbScope)
        {
            return null;
        }

        /// <summary>
        /// Can be overriden
        /// </summary>
        public virtual void PostDelete_CreateSync(DbScope dbScope, string overrideDescr = null)
        {
            new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.DeleteEntity, Syncs.SyncStatus.Pending, BaseEntity<T>.TableName,
                this.id, overrideDescr ?? this.name) // save for all remote sites
                .Save(dbScope);
        }
        public virtual async Task PostDelete_CreateSyncAsync(DbScope dbScope, string overrideDescr = null)
        {
            await new Syncs(Syncs.SyncRootType.Multisite, Syncs.SyncType.DeleteEntity, Syncs.SyncStatus.Pending, BaseEntity<T>.TableName,
                this.id, overrideDescr ?? this.name) // save for all remote sites
                .SaveAsync(dbScope);
        }

        public static event Action<T, DbScope> OnAfterDeleteEvent;
        /// <summary>
        /// Post Delete
        /// </summary>
        public virtual void AfterDelete(DbScope dbScope)
        {
            BaseEntity<T>.OnAfterDeleteEvent?.Invoke(this as T, dbScope);
        }

        #endregion

        #region Eager Load / Re-Get / Get
        /// <summary>
        /// Applies the distinct root entity transformer when requested.
        /// </summary>
        /// <param name="cri"></param>
        /// <param name="isTransformToRoot"></param>
        /// <param name="eagerProperties"></param>
        /// <returns>The value of isTransformToRoot</returns>
        public virtual bool EagerLoad(IQueryOver<T, T> cri, bool isTransformToRoot, params String[] eagerProperties)
        {
            if (isTransformToRoot)
                cri.TransformUsing(NHibernate.Transform.Transformers.DistinctRootEntity);

            return isTransformToRoot;
        }

        /// <summary>
        /// Get a possible entity's associations eager loaded (including lazy)... return null if not found
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        public virtual T ReGet(DbScope dbScope = null, params string[] eagerProperties)
        {
            return Get(dbScope, this.id, eagerProperties);
        }
        /// <summary>
        /// Get a possible entity's associations eager loaded (including lazy)... return null if not found
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        public virtual async Task<T> ReGetAsync(DbScope dbScope, params string[] eagerProperties)
        {
            return await GetAsync(dbScope, this.id, eagerProperties);
        }


        /// <summary>
        /// Get a possible entity's associations eager loaded (including lazy)... return null if not found
        /// </summary>
        /// <param name="id">Specifying Guid.Empty will always result in null</param>
        /// <param name="dbScope"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        public static T Get(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            return new DbScope(dbScope).RunBody(dbs =>
            {
                Guid dbsid = id;

                return GetWhere(dbs, e => e.id == dbsid, false, eagerProperties);
            }, typeof(T));
        }
        /// <summary>
        /// Get a possible entity's associations eager loaded (including lazy)... return null if not found
        /// </summary>
        /// <param name="id">Specifying Guid.Empty will always result in null</param>
        /// <param name="dbScope"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        public static async Task<T> GetAsync(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            Guid dbsid = id;

            return await GetWhereAsync(dbScope, e => e.id == dbsid, false, eagerProperties);
        }

        public static T GetIncDeleted(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            return new DbScope(dbScope).RunBody(dbs =>
            {
                Guid dbsid = id;

                return GetWhere(dbs, e => e.id == dbsid, true, eagerProperties);
            }, typeof(T));
        }
        /// <summary>
        /// Get a possible entity's associations eager loaded (including lazy)... return null if not found
        /// </summary>
        /// <param name="id">Specifying Guid.Empty will always result in null</param>
        /// <param name="dbScope"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        public static async Task<T> GetIncDeletedAsync(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            Guid dbsid = id;

            return await GetWhereAsync(dbScope, e => e.id == dbsid, true, eagerProperties);
        }
        #endregion

        #region Get Where
        /// <summary>
        /// Returns the entity itself, or loads it when the object holds its id. Generics
        /// </summary>
        /// <returns>null if not resolved</returns>
        public static T GetFromObj(DbScope dbScope, Object entObj, params string[] eagerProperties)
        {
            if (entObj == null)
                return null;

            T ent = entObj as T;
            if (ent != null)
                return ent;

            Guid? entId = ObjHelper.Object2Guid(entObj);
            if (entId != null)
                return Get(dbScope, entId.Value, eagerProperties);

            return null;
        }

        public static IList<Expression<Func<T, bool>>> PrepareWhereExpr(params Expression<Func<T, bool>>[] whereExpressions)
        {
            if (whereExpressions == null)
                return null;

            return whereExpressions.ToList();
        }

        public static IList<KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>> PrepareThenByExpr(
            Expression<Func<T, Object>> thenByExpression1 = null,
            bool thenbyAscending1 = true,
            Expression<Func<T, Object>> thenByExpression2 = null,
            bool thenbyAscending2 = true)
        {
            if (thenByExpression1 == null & thenByExpression2 == null)
                return null;

            var list = new List<KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>>();

            if (thenByExpression1 != null)
            {
                ListSortDirection lsd = thenbyAscending1 ? ListSortDirection.Ascending : ListSortDirection.Descending;
                list.Add(new KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>(thenByExpression1, lsd));
            }
            if (thenByExpression2 != null)
            {
                ListSortDirection lsd = thenbyAscending2 ? ListSortDirection.Ascending : ListSortDirection.Descending;
                list.Add(new KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>(thenByExpression2, lsd));
            }
            return list;
        }

        #region Get Statics
        /// <summary>
        /// Retrieves one or no entity which matches the conditions given.
        /// If many entities matched the conditions then it can return one OR throw an Exception.
        /// Use On IsUniqueWhere before calling this if constraints don't guarantee unique rows.
        /// WARNING: This is not efficient since it loads ALL the properties of the entity.
        /// Use Get Future Where and Future Value for maximum performance
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="whereExpression"></param>
        /// <param name="includeDeleted"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        /// <returns>null if not found</returns>
        public static T GetWhere(DbScope dbScope, Expression<Func<T, bool>> whereExpression = null, bool includeDeleted = false, params string[] eagerProperties)
        {
            return BaseEntity<T>.GetWhereX<T>(dbScope, (whereExpression == null ? null : new List<Expression<Func<T, bool>>>() { whereExpression }),
                null, null, true, null, null, null, null, includeDeleted, eagerProperties);
        }
        /// <summary>
        /// Retrieves one or no entity which matches the conditions given.
        /// If many entities matched the conditions then it can return one OR throw an Exception.
        /// Use On IsUniqueWhere before calling this if constraints don't guarantee unique rows.
        /// WARNING: This is not efficient since it loads ALL the properties of the entity.
        /// Use Get Future Where and Future Value for maximum performance
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="whereExpression"></param>
        /// <param name="includeDeleted"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        /// <returns>null if not found</returns>
        public static async Task<T> GetWhereAsync(DbScope dbScope, Expression<Func<T, bool>> whereExpression = null, bool includeDeleted = false, params string[] eagerProperties)
        {
            return await BaseEntity<T>.GetWhereXAsync<T>(dbScope, (whereExpression == null ? null : new List<Expression<Func<T, bool>>>() { whereExpression }),
                null, null, true, null, null, null, null, includeDeleted, eagerProperties);
        }

        /// <summary>
        /// Retrieves one or no entity which matches the conditions given.
        /// WARNING: This is not efficient since it loads ALL the properties of the entity.
        /// Use Get Future Where and Future Value for maximum performance
        /// </summary>
        public static T GetOneWhere(DbScope dbScope,
            Expression<Func<T, bool>> whereExpression = null,
            Expression<Func<T, Object>> orderByExpression = null, bool orderByAscending = true,
            Expression<Func<T, Object>> thenByExpression = null, bool thenByAscending = true,
            bool includeDeleted = false, params string[] eagerProperties)
        {
            return BaseEntity<T>.GetWhereX<T>(dbScope, (whereExpression == null ? null : new List<Expression<Func<T, bool>>>() { whereExpression }),
                orderByExpression, null, orderByAscending, PrepareThenByExpr(thenByExpression, thenByAscending, null, true), null, null, 1, includeDeleted, eagerProperties);
        }
        /// <summary>
        /// Retrieves one or no entity which matches the conditions given.
        /// WARNING: This is not efficient since it loads ALL the properties of the entity.
        /// Use Get Future Where and Future Value for maximum performance
        /// </summary>
        public static async Task<T> GetOneWhereAsync(DbScope dbScope,
            Expression<Func<T, bool>> whereExpression = null,
            Expression<Func<T, Object>> orderByExpression = null, bool orderByAscending = true,
            Expression<Func<T, Object>> thenByExpression = null, bool thenByAscending = true,
            bool includeDeleted = false, params string[] eagerProperties)
        {
            return await BaseEntity<T>.GetWhereXAsync<T>(dbScope, (whereExpression == null ? null : new List<Expression<Func<T, bool>>>() { whereExpression }),
                orderByExpression, null, orderByAscending, PrepareThenByExpr(thenByExpression, thenByAscending, null, true), null, null, 1, includeDeleted, eagerProperties);
        }

        /// <summary>
        /// Retrieves one or no entity which matches the conditions given.
        /// WARNING: This is not efficient since it loads ALL the properties of the entity.
        /// Use Get Future Where and Future Value for maximum performance
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="whereExpressions"></param>
        /// <param name="includeDeleted"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        /// <returns></returns>
        public static T GetOneWhereX(DbScope dbScope,
            IList<Expression<Func<T, bool>>> whereExpressions = null,
            Expression<Func<T, Object>> orderByExpression = null, bool orderByAscending = true,
            bool includeDeleted = false, params string[] eagerProperties)
        {
            return BaseEntity<T>.GetWhereX<T>(dbScope, whereExpressions,
                orderByExpression, null, orderByAscending, null, null, null, 1, includeDeleted, eagerProperties);
        }
        /// <summary>
        /// Retrieves one or no entity which matches the conditions given.
        /// WARNING: This is not efficient since it loads ALL the properties of the entity.
        /// Use Get Future Where and Future Value for maximum performance
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="whereExpressions"></param>
        /// <param name="includeDeleted"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        /// <returns></returns>
        public static async Task<T> GetOneWhereXAsync(DbScope dbScope,
            IList<Expression<Func<T, bool>>> whereExpressions = null,
            Expression<Func<T, Object>> orderByExpression = null, bool orderByAscending = true,
            bool includeDeleted = false, params string[] eagerProperties)
        {
            return await BaseEntity<T>.GetWhereXAsync<T>(dbScope, whereExpressions,
                orderByExpression, null, orderByAscending, null, null, null, 1, includeDeleted, eagerProperties);
        }

        /// <summary>
        /// Retrieves one or no entity which matches the conditions given.
        /// WARNING: This is not efficient since it loads ALL the properties of the entity.
        /// Use Get Future Where and Future Value for maximum performance
        /// </summary>
        public static TReturn GetWhereX<TReturn>(DbScope dbScope,
                IList<Expression<Func<T, bool>>> whereExpressions = null,
                Expression<Func<T, Object>> orderByExpression = null, String orderByProperty = null, bool orderByAscending = true,
                IList<KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>> thenByExpressions = null,
                Expression<Func<T, Object>> projectionExpression = null, int? pageIndex = null, int? maxResults = null,
                bool includeDeleted = false, params string[] eagerProperties)
        {
            // The scope is wrapped with the multisite flag off, so reads here run as a normal
            // site.
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                #region QueryOver subquery

                // Ordering, paging and filters go on this id-only subquery, and the outer query
                // then loads whole rows by id. This lets paging apply to root rows before eager
                // fetch joins multiply them.
                var subqcri = DbScope.DetachedQueryOver<T>(includeDeleted);

                Expression<Func<T, Object>>[] idSelectExpr = new Expression<Func<T, Object>>[1];
                ParameterExpression pe = Expression.Parameter(typeof(T), "e");
                // Builds e => (object)e.id through reflection on IdEntity.get_id, because T is
                // only known to derive from IdEntity, so a plain lambda cannot name the projected
                // id as Object.
                idSelectExpr.SetValue(
                Expression.Lambda<Func<T, Object>>(
                    Expression.Convert(
                        Expression.Property(pe, typeof(IdEntity).GetMethod("get_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)),
                    typeof(Object)), pe), 0);

                var subq = subqcri.Select(idSelectExpr);

                BaseEntity<T>.Cri_WhereX(subq, whereExpressions, orderByExpression, orderByProperty, orderByAscending, thenByExpressions,
                    pageIndex, maxResults, eagerProperties);


                // The second argument true on the outer query appears to include deleted rows; the
                // subquery already applied the includeDeleted filter, so only matching ids come
                // through.
                var cri = dbs.QueryOver<T>(null, true).WithSubquery
                    .WhereProperty(e => e.id)
                        .In(subq); 
                if (projectionExpression != null)
                    cri.Select(projectionExpression);

                cri = EntityHelper.EagerLoad(cri, eagerProperties);
                // SingleOrDefault throws when more than one row comes back, which is why GetWhere
                // callers pass a unique condition or a maxResults of 1.
                return cri.SingleOrDefault<TReturn>();
                #endregion
            }, typeof(T));
        }
        /// <summary>
        /// Retrieves one or no entity which matches the conditions given.
        /// WARNING: This is not efficient since it loads ALL the properties of the entity.
        /// Use Get Future Where and Future Value for maximum performance
        /// </summary>
        public static async Task<TReturn> GetWhereXAsync<TReturn>(DbScope dbScope,
            IList<Expression<Func<T, bool>>> whereExpressions = null,
            Expression<Func<T, Object>> orderByExpression = null, String orderByProperty = null, bool orderByAscending = true,
            IList<KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>> thenByExpressions = null,
            Expression<Func<T, Object>> projectionExpression = null, int? pageIndex = null, int? maxResults = null,
            bool includeDeleted = false, params string[] eagerProperties)
        {
            // Same scope wrapping as the sync version: the multisite flag is off for this read.
            dbScope = new DbScope(dbScope, false);

            return await dbScope.RunBodyAsync(async dbs =>
            {
                #region QueryOver subquery

                // Same id-only subquery pattern as GetWhereX, so paging applies before eager
                // joins.
                var subqcri = DbScope.DetachedQueryOver<T>(includeDeleted);

                Expression<Func<T, Object>>[] idSelectExpr = new Expression<Func<T, Object>>[1];
                ParameterExpression pe = Expression.Parameter(typeof(T), "e");
                idSelectExpr.SetValue(
                Expression.Lambda<Func<T, Object>>(
                    Expression.Convert(
                        Expression.Property(pe, typeof(IdEntity).GetMethod("get_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)),
                    typeof(Object)), pe), 0);

                var subq = subqcri.Select(idSelectExpr);

                BaseEntity<T>.Cri_WhereX(subq, whereExpressions, orderByExpression, orderByProperty, orderByAscending, thenByExpressions,
                    pageIndex, maxResults, eagerProperties);


                // The outer query includes deleted rows because the subquery has already filtered
                // by includeDeleted.
                var cri = dbs.QueryOver<T>(null, true).WithSubquery
                    .WhereProperty(e => e.id)
                        .In(subq); 
                if (projectionExpression != null)
                    cri.Select(projectionExpression);

                cri = EntityHelper.EagerLoad(cri, eagerProperties);
                return await cri.SingleOrDefaultAsync<TReturn>();
                #endregion
            }, typeof(T));
        }

        /// <summary>
        /// Is Unique: true when no row matches the condition.
        /// </summary>
        /// <param name="includeDeleted">When false (shows only not deleted items), some items with same name may exists but are deleted</param>
        /// <returns></returns>
        public static bool IsUniqueWhere(DbScope dbScope, Expression<Func<T, bool>> whereExpression = null, bool includeDeleted = false)
        {
            return BaseEntity<T>.RowCountWhere(dbScope, whereExpression, includeDeleted) == 0;
        }
        public static int RowCountWhere(DbScope dbScope, Expression<Func<T, bool>> whereExpression = null, bool includeDeleted = false)
        {
            // A null whereExpression still makes a one-item list; RowCountWhereX skips null items,
            // so this counts every row.
            return BaseEntity<T>.RowCountWhereX(dbScope, new List<Expression<Func<T, bool>>>() { whereExpression }, includeDeleted);
        }
        /// <summary>
        /// Return row count (-1 on error).
        /// </summary>
        /// <param name="includeDeleted">When false (shows only not deleted items), some items with same name may exists but are deleted</param>
        public static int RowCountWhereX(DbScope dbScope, IList<Expression<Func<T, bool>>> whereExpressions = null, bool includeDeleted = false)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                IQueryOver<T, T> cri = dbs.QueryOver<T>(null, includeDeleted);

                if (whereExpressions != null)
                    foreach (Expression<Func<T, bool>> wexpr in whereExpressions)
                        if (wexpr != null)
                            cri.Where(wexpr);

                return cri.RowCount();
            }, typeof(T), false, false, null,
            ex => -1);
        }


        public static bool IsAnyWhere(DbScope dbScope, Expression<Func<T, bool>> whereExpression = null, bool includeDeleted = false)
        {
            return IsAnyWhereX(dbScope, new List<Expression<Func<T, bool>>>() { whereExpression }, includeDeleted);
        }
        /// <summary>
        /// Has Rows : Get any matching row (not distinct).
        /// Uses TOP 1, BEST PERFORMANCE as it only requires one row
        /// </summary>
        /// <param name="includeDeleted">When false (shows only not deleted items), some items with same name may exists but are deleted</param>
        public static bool IsAnyWhereX(DbScope dbScope, IList<Expression<Func<T, bool>>> whereExpressions = null, bool includeDeleted = false)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                IQueryOver<T, T> cri = dbs.QueryOver<T>(null, includeDeleted);

                if (whereExpressions != null)
                    foreach (Expression<Func<T, bool>> wexpr in whereExpressions)
                        if (wexpr != null)
                            cri.Where(wexpr);

                Expression<Func<T, Object>>[] idSelectExpr = new Expression<Func<T, Object>>[1];
                ParameterExpression pe = Expression.Parameter(typeof(T), "e");
                idSelectExpr.SetValue(
                 Expression.Lambda<Func<T, Object>>(
                     Expression.Convert(
                         Expression.Property(pe, typeof(IdEntity).GetMethod("get_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)),
                     typeof(Object)), pe), 0);
                cri = cri.Select(idSelectExpr);

                // Projecting only the id with TOP 1 keeps the read to one value; a missing row
                // yields Guid.Empty, which is read as "none".
                return cri.Take(1).SingleOrDefault<Guid>() != Guid.Empty;
            }, typeof(T));
        }
        #endregion
        #endregion

        #region Statics
        /// <summary>
        /// Checks whether the entity exists (TOP 1 on its id).
        /// </summary>
        /// <param name="includeDeleted">When false (shows only not deleted items), some items with same name may exists but are deleted</param>

        public static bool IsExistById(DbScope dbScope, Guid id, bool includeDeleted = false)
        {
            // Guid.Empty is never stored as a real id here, so the lookup is skipped.
            if (id == Guid.Empty)
                return false;

            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                return BaseEntity<T>.CriBegin_IsExistById(dbs, id, includeDeleted).SingleOrDefault<Guid>() != Guid.Empty;
            }, typeof(T));
        }
        /// <summary>
        /// Checks whether the entity exists (TOP 1 on its id).
        /// </summary>
        public static async Task<bool> IsExistByIdAsync(DbScope dbScope, Guid id, bool includeDeleted = false)
        {
            if (id == Guid.Empty)
                return false;

            dbScope = new DbScope(dbScope, false);

            return await dbScope.RunBodyAsync(async dbs =>
            {
                return await BaseEntity<T>.CriBegin_IsExistById(dbs, id, includeDeleted).SingleOrDefaultAsync<Guid>() != Guid.Empty;
            }, typeof(T));
        }
        /// <summary>
        /// CriBegin == Cri.Select(x => x.RawProp).Where etc... to be followed by SingleOrDefault or Take(1).SingleOrDefault etc...
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="id">Specifying Guid.Empty will always result in null</param>
        /// <param name="includeDeleted"></param>
        /// <returns></returns>
        private static IQueryOver<T> CriBegin_IsExistById(DbScope dbScope, Guid id, bool includeDeleted)
        {
            // The id is copied into a local so the lambda captures a plain Guid that NHibernate
            // can bind as a parameter.
            Guid criid = id;

            var cri = dbScope.QueryOver<T>(null, includeDeleted).Where(e => e.id == criid);

            Expression<Func<T, object>>[] idSelectExpr = new Expression<Func<T, object>>[1];
            ParameterExpression pe = Expression.Parameter(typeof(T), "e");
            idSelectExpr.SetValue(
             Expression.Lambda<Func<T, Object>>(
                 Expression.Convert(
                     Expression.Property(pe, typeof(IdEntity).GetMethod("get_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)),
                 typeof(Object)), pe), 0);
            cri = cri.Select(idSelectExpr);
            // Take(1) limits the query to one row; the caller then reads one Guid, which is
            // Guid.Empty when no row matches.
            return cri.Take(1);
        }


        public static bool IsExistByDisplayweight(DbScope dbScope, int displayWeight, bool includeDeleted = false)
        {
            int dwTmp = displayWeight;

            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                IQueryOver<T, T> cri = dbs.QueryOver<T>(null, includeDeleted).Where(e => e.displayweight == dwTmp);
                Expression<Func<T, Object>>[] idSelectExpr = new Expression<Func<T, Object>>[1];
                ParameterExpression pe = Expression.Parameter(typeof(T), "e");
                idSelectExpr.SetValue(
                 Expression.Lambda<Func<T, Object>>(
                     Expression.Convert(
                         Expression.Property(pe, typeof(IdEntity).GetMethod("get_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)),
                     typeof(Object)), pe), 0);
                return cri.Select(idSelectExpr).Take(1).SingleOrDefault<Guid>() != Guid.Empty;
            }, typeof(T));
        }
        #endregion

        #region Future Statics

        /// <summary>
        /// Query entity associations eager loaded (including lazy).<br/>
        /// Returns a lambda future that when called will bind parameters if needed and actuallyexecute database query to return the value... and insert query records in 2nd level cache.<br/>
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        /// <returns>nHibernate IFuture interface</returns>
        public static IFutureValue<T> GetFuture(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            Guid dbsid = id;
            // Returns null rather than a future for Guid.Empty, so callers must check for null
            // before reading Value.
            if (dbsid == Guid.Empty)
                return null;
            return GetFutureWhere(dbScope, e => e.id == dbsid, false, eagerProperties);
        }
        /// <summary>
        /// Query entity associations eager loaded (including lazy).<br/>
        /// Returns a lambda future that when called will bind parameters if needed and actuallyexecute database query to return the value... and insert query records in 2nd level cache.<br/>
        /// </summary>
        /// <param name="dbScope"></param>
        /// <param name="eagerProperties">List of lazy properties to EAGER LOAD. * is ALL. Do NOT use nested *</param>
        /// <returns>nHibernate IFuture interface</returns>
        public static IFutureValue<T> GetFutureIncDeleted(DbScope dbScope, Guid id, params string[] eagerProperties)
        {
            Guid dbsid = id;
            if (dbsid == Guid.Empty)
                return null;
            return GetFutureWhere(dbScope, e => e.id == dbsid, true, eagerProperties);
        }

        /// <summary>
        /// Query entity associations eager loaded (including lazy).<br/>
        /// Returns a lambda future that when called will bind parameters if needed and actuallyexecute database query to return the value... and insert query records in 2nd level cache.<br/>
        /// </summary>
        /// <returns>nHibernate IFuture interface</returns>
        public static IFutureValue<T> GetFutureWhere(DbScope dbScope, Expression<Func<T, bool>> whereExpression = null, bool includeDeleted = false, params string[] eagerProperties)
        {
            // With no condition there is no single value to look for, so null is returned instead
            // of a future.
            if (whereExpression == null)
                return null;

            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                IQueryOver<T, T> cri = EntityHelper.EagerLoad(dbs.QueryOver<T>(null, includeDeleted).Where(whereExpression), eagerProperties);
                // FutureValue defers the query; it runs when Value is first read, batched with
                // other pending futures in the same session.
                return cri.FutureValue();
            }, typeof(T));
        }
        #endregion

        #region Statics

        public static TResult GetOneProperty<TResult>(DbScope dbScope, Guid id, Expression<Func<T, Object>> projectionExpression = null, bool includeDeleted = false)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                Guid type_safe_id = id;
                return dbs.QueryOver<T>(null, includeDeleted)
                    .Where(e => e.id == type_safe_id)
                    .Select(projectionExpression)
                    .Take(1)
                    .SingleOrDefault<TResult>();
            }, typeof(T));
        }
        public static async Task<TResult> GetOnePropertyAsync<TResult>(DbScope dbScope, Guid id, Expression<Func<T, Object>> projectionExpression = null, bool includeDeleted = false)
        {
            dbScope = new DbScope(dbScope, false);

            return await dbScope.RunBodyAsync(async dbs =>
            {
                Guid type_safe_id = id;
                return await dbs.QueryOver<T>(null, includeDeleted)
                    .Where(e => e.id == type_safe_id)
                    .Select(projectionExpression)
                    .Take(1)
                    .SingleOrDefaultAsync<TResult>();
            }, typeof(T));
        }

        public static int GetMaxDisplayweight(DbScope dbScope, bool includeDeleted = false)
        {
            return GetMaxProperty<int>(dbScope, "displayweight", includeDeleted);
        }
        public static async Task<int> GetMaxDisplayweightAsync(DbScope dbScope, bool includeDeleted = false)
        {
            return await GetMaxPropertyAsync<int>(dbScope, "displayweight", includeDeleted);
        }
        public virtual T SetMaxDisplayWeight(DbScope dbScope)
        {
            // Places this record after the current highest weight: with a maximum of 7 the new
            // weight is 8. Deleted rows are left out of the maximum.
            displayweight = BaseEntity<T>.GetMaxDisplayweight(dbScope) + 1;
            return (T)this;
        }
        public static TResult GetMaxProperty<TResult>(DbScope dbScope, String propertyName, bool includeDeleted = false)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                return dbs.CreateCriteria<T>(includeDeleted)
                    .SetProjection(Projections.Max(propertyName))
                    .UniqueResult<TResult>();
            }, typeof(T));
        }
        public static async Task<TResult> GetMaxPropertyAsync<TResult>(DbScope dbScope, String propertyName, bool includeDeleted = false)
        {
            dbScope = new DbScope(dbScope, false);

            return await dbScope.RunBodyAsync(async dbs =>
            {
                return await dbs.CreateCriteria<T>(includeDeleted)
                    .SetProjection(Projections.Max(propertyName))
                    .UniqueResultAsync<TResult>();
            }, typeof(T));
        }
        public static TResult GetMinProperty<TResult>(DbScope dbScope, String propertyName, bool includeDeleted = false)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                return dbs.CreateCriteria<T>(includeDeleted)
                    .SetProjection(Projections.Min(propertyName))
                    .UniqueResult<TResult>();
            }, typeof(T));
        }

        #endregion

        #region Statics : List

        public static IList<T> ListWhere(DbScope dbScope,
                Expression<Func<T, bool>> whereExpression = null,
                Expression<Func<T, Object>> orderByExpression = null, String orderByProperty = null, bool orderByAscending = true,
                int? pageIndex = null, int? maxResults = null,
                bool includeDeleted = false, params string[] eagerProperties)
        {
            return ListWhereX(dbScope, false, null, new List<Expression<Func<T, bool>>>() { whereExpression },
                orderByExpression, orderByProperty, orderByAscending, null,
                pageIndex, maxResults,
                includeDeleted, eagerProperties);
        }
        public static async Task<IList<T>> ListWhereAsync(DbScope dbScope,
                Expression<Func<T, bool>> whereExpression = null,
                Expression<Func<T, Object>> orderByExpression = null, String orderByProperty = null, bool orderByAscending = true,
                int? pageIndex = null, int? maxResults = null,
                bool includeDeleted = false, params string[] eagerProperties)
        {
            return await ListWhereXAsync(dbScope, false, null, new List<Expression<Func<T, bool>>>() { whereExpression },
                orderByExpression, orderByProperty, orderByAscending, null,
                pageIndex, maxResults,
                includeDeleted, eagerProperties);
        }
        public static IList<T> ListWhereX(DbScope dbScope, bool beginTransaction = false, System.Data.IsolationLevel? isolationLevel = null, IList<Expression<Func<T, bool>>> whereExpressions = null,
                Expression<Func<T, Object>> orderByExpression = null, String orderByProperty = null, bool orderByAscending = true,
                IList<KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>> thenByExpressions = null,
                int? pageIndex = null, int? maxResults = null,
                bool includeDeleted = false, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                return BaseEntity<T>.Cri_WhereX(
                        dbs.QueryOver<T>(null, includeDeleted),
                        whereExpressions,
                        orderByExpression, orderByProperty, orderByAscending, thenByExpressions,
                        pageIndex, maxResults, eagerProperties)
                       .List<T>();
            },
            typeof(T), false, beginTransaction, isolationLevel);
        }
        public static async Task<IList<T>> ListWhereXAsync(DbScope dbScope, bool beginTransaction = false, System.Data.IsolationLevel? isolationLevel = null, IList<Expression<Func<T, bool>>> whereExpressions = null,
                Expression<Func<T, Object>> orderByExpression = null, String orderByProperty = null, bool orderByAscending = true,
                IList<KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>> thenByExpressions = null,
                int? pageIndex = null, int? maxResults = null,
                bool includeDeleted = false, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope, false);

            return await dbScope.RunBodyAsync(async dbs =>
            {
                return await BaseEntity<T>.Cri_WhereX(
                        dbs.QueryOver<T>(null, includeDeleted),
                        whereExpressions,
                        orderByExpression, orderByProperty, orderByAscending, thenByExpressions,
                        pageIndex, maxResults, eagerProperties)
                       .ListAsync<T>();
            },
            typeof(T), false, beginTransaction, isolationLevel);
        }
        /// <summary>
        /// Applies the where conditions, ordering, paging and eager loading to the given criteria and returns it.
        /// </summary>
        /// <param name="cri">The criteria to be faceted with the extra conditions</param>
        /// <param name="whereExpressions"></param>
        /// <param name="orderByExpression"></param>
        /// <param name="orderByProperty"></param>
        /// <param name="orderByAscending"></param>
        /// <param name="thenByExpressions"></param>
        /// <param name="pageIndex"></param>
        /// <param name="maxResults"></param>
        /// <param name="eagerProperties"></param>
        private static IQueryOver<T, T> Cri_WhereX(
            IQueryOver<T, T> cri,
            IList<Expression<Func<T, bool>>> whereExpressions = null,
            Expression<Func<T, Object>> orderByExpression = null, String orderByProperty = null, bool orderByAscending = true,
            IList<KeyValuePair<Expression<Func<T, Object>>, ListSortDirection>> thenByExpressions = null,
            int? pageIndex = null, int? maxResults = null,
            params string[] eagerProperties)
        {
            if (whereExpressions != null)
                foreach (Expression<Func<T, bool>> wexpr in whereExpressions)
                    if (wexpr != null)
                        cri.Where(wexpr);

            #region OrderBy

            if (orderByProperty != null)
            {
                if (orderByAscending)
                    cri.OrderBy(Projections.Property(orderByProperty)).Asc();
                else
                    cri.OrderBy(Projections.Property(orderByProperty)).Desc();
            }
            if (orderByExpression != null)
            {
                if (orderByAscending)
                    cri.OrderBy(orderByExpression).Asc();
                else
                    cri.OrderBy(orderByExpression).Desc();
                #region ThenBy
                if (thenByExpressions != null)
                {

                    foreach (var thenpair in thenByExpressions)
                    {
                        var thenByExpression = thenpair.Key;
                        var thenDir = thenpair.Value;

                        if (thenByExpression != null)
                        {
                            if (thenDir == ListSortDirection.Ascending)
                            {
                                cri.ThenBy(thenByExpression).Asc();

                            }

                            else
                            {
                                cri.ThenBy(thenByExpression).Desc();
                            }
                        }
                    }
                }
                #endregion
            }
            #endregion

            if (maxResults.HasValue)
            {
                if (pageIndex.HasValue)
                    cri.Skip(pageIndex.Value * maxResults.Value);

                cri.Take(maxResults.Value);
            }

            #region Eager load (for latest versions use .Fetch inside the queryOver clause) and Return
            cri = EntityHelper.EagerLoad(cri, eagerProperties);

            return cri;
            #endregion
        }


        #endregion

        #region Statics : List Future

        public static IList<T> ListIsIn(DbScope dbScope, IEnumerable<Guid> ids, bool includeDeleted = false, params string[] eagerProperties)
        {
            // Returns null, not an empty list, when ids is null or empty.
            dbScope = new DbScope(dbScope, false);
            if (LinqHelper.IsNOE(ids))
                return null;

            // Duplicate ids are removed so the IN list holds each value once.
            var idsUq = ids
                .GroupBy(id => id, id => id, (key, group) => group.First())
                .ToList();

            return dbScope.RunBody(dbs =>
            {
                IQueryOver<T, T> cri = dbs.QueryOver<T>(null, includeDeleted);

                ParameterExpression pe = Expression.Parameter(typeof(T), "e");

                cri.WhereRestrictionOn(
                       Expression.Lambda<Func<T, Object>>(
                           Expression.Convert(
                           Expression.Property(pe, typeof(IdEntity).GetMethod("get_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)),
                       typeof(Object)), pe))
                                    .IsIn(idsUq);

                cri = EntityHelper.EagerLoad(cri, eagerProperties);
                // Rows are returned in database order, not in the order of ids, and ids with no
                // row are left out.
                return cri.List();
            }, typeof(T));
        }

        public static IList<Guid> ListExistById(DbScope dbScope, IEnumerable<Guid> ids,
            bool includeDeleted = false)
        {
            if (LinqHelper.IsNOE(ids))
                return null;

            var idsUq = ids
                .GroupBy(id => id, id => id, (key, group) => group.First())
                .ToList();

            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                IQueryOver<T, T> cri = dbs.QueryOver<T>(null, includeDeleted).Where(e => e.id.IsIn(idsUq));

                Expression<Func<T, Object>>[] idSelectExpr = new Expression<Func<T, Object>>[1];
                ParameterExpression pe = Expression.Parameter(typeof(T), "e");
                idSelectExpr.SetValue(
                 Expression.Lambda<Func<T, Object>>(
                     Expression.Convert(
                         Expression.Property(pe, typeof(IdEntity).GetMethod("get_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)),
                     typeof(Object)), pe), 0);
                cri = cri.Select(idSelectExpr);

                // Only ids that exist come back, so the difference from the input gives the
                // missing ones.
                return cri.List<Guid>();
            }, typeof(T));
        }

        /// <summary>
        /// Query entity associations eager loaded (including lazy).<br/>
        /// Returns a lambda future that when called will bind parameters if needed and actuallyexecute database query to return the value... and insert query records in 2nd level cache.<br/>
        /// </summary>
        /// <returns>nHibernate IFuture interface</returns>
        public static IFutureEnumerable<T> ListFuture(DbScope dbScope, Expression<Func<T, bool>> whereExpression = null, bool includeDeleted = false, params string[] eagerProperties)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                var cri = dbs.QueryOver<T>(null, includeDeleted);
                if (whereExpression != null)
                    cri.Where(whereExpression);
                cri = EntityHelper.EagerLoad(cri, eagerProperties);
                return cri.Future();
            }, typeof(T));
        }
        /// <summary>
        /// Query entity associations eager loaded (including lazy).<br/>
        /// Returns a lambda future that when called will bind parameters if needed and actuallyexecute database query to return the value... and insert query records in 2nd level cache.<br/>
        /// </summary>
        /// <returns>nHibernate IFuture interface</returns>

        public static IFutureEnumerable<T> ListIsInFuture(DbScope dbScope, IEnumerable<Guid> ids, bool includeDeleted = false, params string[] eagerProperties)
        {
            if (LinqHelper.IsNOE(ids))
                return null;

            var idsUq = ids
                .GroupBy(id => id, id => id, (key, group) => group.First())
                .ToList();

            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBody(dbs =>
            {
                IQueryOver<T, T> cri = dbs.QueryOver<T>(null, includeDeleted);

                ParameterExpression pe = Expression.Parameter(typeof(T), "e");

                cri.WhereRestrictionOn(
                    Expression.Lambda<Func<T, Object>>(
                        Expression.Convert(
                        Expression.Property(pe, typeof(IdEntity).GetMethod("get_id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)),
                    typeof(Object)), pe))
                    .IsIn(idsUq);

                cri = EntityHelper.EagerLoad(cri, eagerProperties);
                return cri.Future();
            }, typeof(T));
        }
        #endregion
        #region Statics : Save
        public virtual DbRR Save(DbScope dbScope = null, bool ignoreValidation = false, Guid? entId = null)
        {
            return Save(dbScope, this, ignoreValidation, entId);
        }
        public virtual async Task<DbRR> SaveAsync(DbScope dbScope = null, bool ignoreValidation = false, Guid? entId = null)
        {
            return await SaveAsync(dbScope, this, ignoreValidation, entId);
        }

        private static DbRR Save(DbScope dbScope, BaseEntity<T> ent, bool ignoreValidation = false, Guid? entId = null)
        {
            dbScope = new DbScope(dbScope, false);

            DbRR ret = dbScope.RunBodyTransaction(dbs =>
            {
                DbRR retValue = null;

                // Steps run in a chain: validation (unless skipped), PreSaveOrUpdate, PreSave; the
                // first result that is not ok stops the chain and becomes the return value.
                if (ignoreValidation || DbRRHelper.IsOk(retValue = ent.ValidateSaveOrUpdate(dbs, null, null)))
                    if (DbRRHelper.IsOk(retValue = ent.PreSaveOrUpdate(dbs)))
                        if (DbRRHelper.IsOk(retValue = ent.PreSave(dbs)))
                        {
                            // With entId the record is stored under that given id; sync uses this
                            // to keep the same id across sites.
                            if (entId == null)
                                dbs.NhSession.Save(ent);
                            else
                                dbs.NhSession.Save(ent, entId.Value);

                            // PostSave runs inside the transaction, so the sync record it may
                            // create commits or rolls back with the entity.
                            ent.PostSave(dbs);
                            ent.PostSaveOrUpdate(dbs);
                        }
                return retValue;
            }, typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));
            // AfterSaveOrUpdate handlers are raised only after the transaction ends ok, so they
            // never see a rolled-back write.
            if (DbRRHelper.IsOk(ret)) // only trigger if all ok after transaction committed/finsihed
                ent.AfterSaveOrUpdate(dbScope);

            return ret;
        }
        private static async Task<DbRR> SaveAsync(DbScope dbScope, BaseEntity<T> ent, bool ignoreValidation = false, Guid? entId = null)
        {
            dbScope = new DbScope(dbScope, false);

            DbRR ret = await dbScope.RunBodyTransactionAsync(async dbs =>
            {
                DbRR retValue = null;

                if (ignoreValidation || DbRRHelper.IsOk(retValue = ent.ValidateSaveOrUpdate(dbs, null, null)))
                    if (DbRRHelper.IsOk(retValue = await ent.PreSaveOrUpdateAsync(dbs)))
                        if (DbRRHelper.IsOk(retValue = await ent.PreSaveAsync(dbs)))
                        {
                            // Same as the sync path: a given entId fixes the stored id.
                            if (entId == null)
                                await dbs.NhSession.SaveAsync(ent);
                            else
                                await dbs.NhSession.SaveAsync(ent, entId.Value);

                            await ent.PostSaveAsync(dbs);
                            await ent.PostSaveOrUpdateAsync(dbs);
                        }
                return retValue;
            }, typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));
            if (DbRRHelper.IsOk(ret)) // only trigger if all ok after transaction committed/finsihed
                ent.AfterSaveOrUpdate(dbScope);

            return ret;
        }

        #endregion
        #region Statics : Update
        public virtual DbRR Update(DbScope dbScope = null, bool ignoreValidation = false)
        {
            return Update(dbScope, this, ignoreValidation);
        }
        public virtual async Task<DbRR> UpdateAsync(DbScope dbScope, bool ignoreValidation = false)
        {
            return await UpdateAsync(dbScope, this, ignoreValidation);
        }

        private static DbRR Update(DbScope dbScope, BaseEntity<T> ent, bool ignoreValidation = false)
        {
            dbScope = new DbScope(dbScope, false);

            DbRR ret = dbScope.RunBodyTransaction(dbs =>
            {
                DbRR retValue = null;
                // Same chain as Save, but with PreUpdate and an Update of the session.
                if (ignoreValidation || DbRRHelper.IsOk(retValue = ent.ValidateSaveOrUpdate(dbs, null, null)))
                    if (DbRRHelper.IsOk(retValue = ent.PreSaveOrUpdate(dbs)))
                        if (DbRRHelper.IsOk(retValue = ent.PreUpdate(dbs)))
                        {
                            dbs.NhSession.Update(ent);
                            ent.PostUpdate(dbs);
                            ent.PostSaveOrUpdate(dbs);
                        }
                return retValue;
            }, typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));
            if (DbRRHelper.IsOk(ret)) // only trigger if all ok after transaction committed/finsihed
                ent.AfterSaveOrUpdate(dbScope);

            return ret;
        }
        private static async Task<DbRR> UpdateAsync(DbScope dbScope, BaseEntity<T> ent, bool ignoreValidation = false)
        {
            dbScope = new DbScope(dbScope, false);

            DbRR ret = await dbScope.RunBodyTransactionAsync(async dbs =>
            {
                DbRR retValue = null;

                if (ignoreValidation || DbRRHelper.IsOk(retValue = ent.ValidateSaveOrUpdate(dbs, null, null)))
                    if (DbRRHelper.IsOk(retValue = await ent.PreSaveOrUpdateAsync(dbs)))
                        if (DbRRHelper.IsOk(retValue = await ent.PreUpdateAsync(dbs)))
                        {
                            await dbs.NhSession.UpdateAsync(ent);
                            await ent.PostUpdateAsync(dbs);
                            await ent.PostSaveOrUpdateAsync(dbs);
                        }
                return retValue;
            }, typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));
            if (DbRRHelper.IsOk(ret)) // only trigger if all ok after transaction committed/finsihed
                ent.AfterSaveOrUpdate(dbScope);

            return ret;
        }
        #endregion

        #region Statics SaveOrUpdate
        public virtual DbRR SaveOrUpdate(DbScope dbScope = null, bool ignoreValidation = false)
        {
            // Guid.Empty marks a record that was never stored, so it is inserted; any other id is
            // updated.
            if (id == Guid.Empty)
                return Save(dbScope, this, ignoreValidation);

            return Update(dbScope, this, ignoreValidation);
        }
        public virtual async Task<DbRR> SaveOrUpdateAsync(DbScope dbScope, bool ignoreValidation = false)
        {
            if (id == Guid.Empty)
                return await SaveAsync(dbScope, ignoreValidation);

            return await UpdateAsync(dbScope, ignoreValidation);
        }

        #endregion

        #region Statics : Delete
        public virtual DbRR Delete(DbScope dbScope = null, bool ignoreValidation = false)
        {
            return Delete(dbScope, this, ignoreValidation);
        }
        public virtual async Task<DbRR> DeleteAsync(DbScope dbScope, bool ignoreValidation = false)
        {
            return await DeleteAsync(dbScope, this, ignoreValidation);
        }

        private static DbRR Delete(DbScope dbScope, BaseEntity<T> ent, bool ignoreValidation = false)
        {
            dbScope = new DbScope(dbScope, false);

            DbRR ret = dbScope.RunBodyTransaction(dbs =>
            {
                DbRR retValue = null;

                if (ignoreValidation || DbRRHelper.IsOk(retValue = ent.ValidateDelete(dbs)))
                    if (DbRRHelper.IsOk(retValue = ent.PreDelete(dbs)))
                    {
                        // With SoftDelete the row stays and is flagged; reads that leave out
                        // deleted rows then skip it, and GetIncDeleted still finds it.
                        if (SoftDelete)
                        {
                            ent.isdeleted = true;
                            dbs.NhSession.Update(ent);
                        }
                        else
                            dbs.NhSession.Delete(ent);

                        // PostDelete runs for both soft and hard delete, so the delete sync is
                        // recorded either way.
                        ent.PostDelete(dbs);
                    }
                return retValue;
            }, typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));
            if (DbRRHelper.IsOk(ret)) // only trigger if all ok after transaction committed/finsihed
                ent.AfterDelete(dbScope);

            return ret;
        }
        private static async Task<DbRR> DeleteAsync(DbScope dbScope, BaseEntity<T> ent, bool ignoreValidation = false)
        {
            dbScope = new DbScope(dbScope, false);

            DbRR ret = await dbScope.RunBodyTransactionAsync(async dbs =>
            {
                DbRR retValue = null;

                if (ignoreValidation || DbRRHelper.IsOk(retValue = ent.ValidateDelete(dbs)))
                    if (DbRRHelper.IsOk(retValue = await ent.PreDeleteAsync(dbs)))
                    {
                        // Same soft-delete rule as the sync Delete.
                        if (SoftDelete)
                        {
                            ent.isdeleted = true;
                            await dbs.NhSession.UpdateAsync(ent);
                        }
                        else
                            await dbs.NhSession.DeleteAsync(ent);

                        await ent.PostDeleteAsync(dbs);
                    }
                return retValue;
            }, typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));
            if (DbRRHelper.IsOk(ret)) // only trigger if all ok after transaction committed/finsihed
                ent.AfterDelete(dbScope);

            return ret;
        }
        #endregion

        #region Update Vid Modified
        /// <summary>
        /// Specially created to touch the root child association property (1st level) after deleting a child children_Bag record.
        /// This makes the sync and multisite work when updating splitImages that are of type Bag.
        /// </summary>
        public virtual DbRR UpdateVidModified(DbScope dbScope, DateTime? modifiedUTC = null)
        {
            return UpdateVidModified(dbScope, this, modifiedUTC);
        }

        private static DbRR UpdateVidModified(DbScope dbScope, BaseEntity<T> ent, DateTime? modifiedUTC = null)
        {
            dbScope = new DbScope(dbScope, false);

            return dbScope.RunBodyTransaction(dbs =>
            {
                // Table name is joined into the SQL text, not bound as a parameter; the id and the
                // utc time are bound. Without modifiedUTC the scope creation time is used.
                dbs.CreateSQLQuery("UPDATE " + BaseEntity<T>.TableName + " SET " + RawBaseEntity.SQL_ForVidAdd1ModifiedUTC(null)
                    + " WHERE id = :aid")
                    .SetParameter("aid", ent.id)
                    .SetParameter("utc", modifiedUTC ?? dbs.CreatedUTC)
                    .ExecuteUpdate();

                return null;
            }, typeof(T), false, null,
            ex => new DbRR(ent, ex.ToString(), DbRR.DbResult.ERROR_DB));
        }

        #endregion

        #region ... JSON
        public virtual void OnSerializing()
        {

        }
        #endregion
    }
}
