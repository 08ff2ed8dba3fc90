/*
 * Wraps an NHibernate session and transaction in scopes that can nest. Only a root scope, one with
 * no parent, opens, commits, rolls back and closes them; a child scope reads the session,
 * transaction, rollback actions and creation time through its parent chain. RunBody and
 * RunBodyAsync follow a fixed order: BeginSession, an optional BeginTransaction, the body, then
 * commit, and on failure a rollback and the registered rollback actions, with EndSession in a
 * finally block. A child scope's commit and end do nothing and its rollback rethrows, so a failure
 * inside nested bodies reaches the root, which does the rollback. The query helpers add timeouts
 * and the soft-delete filter to queries made on the shared session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;

namespace StandardDataDb
{
    // Each "Scope" must be assigned to a ROOT Scope
    // Create/dispose is demanding! Break up the task into multiple root scopes as much as possible!
    // - Root scopes offer: NHSession, NHTransaction and RollbackActions
    // - Non-root scopes must use root scopes for lifetime objects
    public class DbScope
    {
        /// <summary>
        /// A null parent marks a root scope; every non-root property read walks up this chain to
        /// the root.
        /// </summary>
        DbScope _parentDbScope;
        DateTime _createdUTC;
        /// <summary>
        /// IsSync reads this flag only on the root, so a child's own value is stored but never
        /// consulted.
        /// </summary>
        bool _ignoreSync;

        /// <summary>
        /// These three fields are set only on a root scope; on a child they stay null and the
        /// public properties below return the root's values instead.
        /// </summary>
        ISession _NhSession;
        ITransaction _NhTransaction;
        List<Action> _RollbackActions;

        public DbScope() { }

        public DbScope(DbScope parentDbScope, bool ignoreSync = false) : this()
        {
            _parentDbScope = parentDbScope;
            _ignoreSync = ignoreSync;
        }

        public bool IsRootScope => _parentDbScope == null;

        /// <summary>
        /// A null scope counts as synced; otherwise the answer comes from the root's flag. For
        /// example, a child created with ignoreSync true under a root created with false still
        /// gives true.
        /// </summary>
        public static bool IsSync(DbScope dbScope)
        {
            if (dbScope == null) 
                return true;
            
            if (!dbScope.IsRootScope)
                return IsSync(dbScope._parentDbScope);

            return !dbScope._ignoreSync;
        }

        /// <summary>
        /// Each of these four properties resolves recursively, so a grandchild scope returns the
        /// root's objects after two parent hops.
        /// </summary>
        public ISession NhSession => IsRootScope ? _NhSession : _parentDbScope.NhSession;
        public ITransaction NhTransaction => IsRootScope ? _NhTransaction : _parentDbScope.NhTransaction;
        public List<Action> RollbackActions => IsRootScope ? _RollbackActions : _parentDbScope.RollbackActions;
        public DateTime CreatedUTC => IsRootScope ? _createdUTC : _parentDbScope.CreatedUTC;

        /// <summary>
        /// On a root, this opens a session from the factory that DbVars.cfg builds (the no-cascade
        /// one when asked) and stamps the creation time; on a child it does nothing and returns the
        /// scope unchanged.
        /// </summary>
        public DbScope BeginSession(bool useNoCascadeFactory = false)
        {
            if (IsRootScope)
            {
                // Either null-conditional leaves the session null when there is no configuration
                // or no factory; RunBody turns that into an InvalidOperationException.
                _NhSession = DbVars.cfg?.InitNHFactory(useNoCascadeFactory)?.OpenSession();
                _createdUTC = ClockHelper.ClockSqlUTC;
            }

            return this;
        }

        /// <summary>
        /// Only the root's session is closed and disposed. A failure while closing is traced, and
        /// the field is cleared either way.
        /// </summary>
        public void EndSession()
        {
            try
            {
                if (IsRootScope && _NhSession != null)
                {
                    _NhSession.Close();
                    _NhSession.Dispose();
                    _NhSession = null;
                }
            }
            catch (Exception ex)
            {
                TraceHelper.Ex(ex, typeof(DbScope));
                _NhSession = null;
            }
        }

        /// <summary>
        /// A root starts a transaction on its own session, which must already be open, using the
        /// isolation level if one is given, and starts a fresh rollback-action list. A child only
        /// appends its actions to the root's list, so they run if the root rolls back.
        /// </summary>
        public DbScope BeginTransaction(IsolationLevel? isolationLevel = null, params Action[] rollbackActions)
        {
            if (IsRootScope)
            {
                _NhTransaction = isolationLevel != null ? _NhSession.BeginTransaction(isolationLevel.Value) : _NhSession.BeginTransaction();
                _RollbackActions = new List<Action>();
            }

            if (rollbackActions.IsNotNOE())
                RollbackActions.AddRange(rollbackActions);

            return this;
        }

        /// <summary>
        /// Commits only on a root; on a child this does nothing, so work from nested bodies is
        /// committed by the root. If Commit throws, the field stays set, which lets RunBody's catch
        /// roll back the same transaction.
        /// </summary>
        public void CommitTransaction()
        {
            if (IsRootScope && _NhTransaction != null)
            {
                _NhTransaction.Commit();
                _NhTransaction.Dispose();
                _NhTransaction = null;
            }
        }

        public async Task CommitTransactionAsync()
        {
            if (IsRootScope && _NhTransaction != null)
            {
                await _NhTransaction.CommitAsync();
                _NhTransaction.Dispose();
                _NhTransaction = null;
            }
        }

        /// <summary>
        /// On a root, this rolls back and disposes, clears the field even if that fails, traces
        /// whether it worked, then runs the rollback actions in the order they were added, also
        /// after a failed rollback. On a child it rethrows ex, handing the failure to the enclosing
        /// root's RunBody; a child given a null ex does nothing.
        /// </summary>
        public void RollbackTransaction(Exception ex)
        {
            if (IsRootScope)
            {
                if (_NhTransaction != null)
                {
                    Exception rollbackException = null;

                    try
                    {
                        _NhTransaction.Rollback();
                        _NhTransaction.Dispose();
                    }
                    catch (Exception ex2)
                    {
                        rollbackException = ex2;
                    }
                    finally
                    {
                        _NhTransaction = null;
                    }

                    TraceHelper.Ex("*** TRANSACTION ROLLBACK! Result = " + (rollbackException == null ? "DONE" : "FAILED") + " ***", typeof(DbScope));

                    if (_RollbackActions != null)
                        foreach (var action in _RollbackActions)
                            action();
                }
            }
            else if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Follows the same steps as RollbackTransaction, with the rollback awaited.
        /// </summary>
        public async Task RollbackTransactionAsync(Exception ex)
        {
            if (IsRootScope)
            {
                if (_NhTransaction != null)
                {
                    Exception rollbackException = null;

                    try
                    {
                        await _NhTransaction.RollbackAsync();
                        _NhTransaction.Dispose();
                    }
                    catch (Exception ex2)
                    {
                        rollbackException = ex2;
                    }
                    finally
                    {
                        _NhTransaction = null;
                    }

                    TraceHelper.Ex("*** TRANSACTION ROLLBACK! Result = " + (rollbackException == null ? "DONE" : "FAILED") + " ***", typeof(DbScope));

                    if (_RollbackActions != null)
                        foreach (var action in _RollbackActions)
                            action();
                }
            }
            else if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Starts a QueryOver on the shared session. A timeout is set only when it is given and not
        /// negative, and soft-deleted rows of SoftDelete entity types are left out unless
        /// includeDeleted is true.
        /// </summary>
        public IQueryOver<T, T> QueryOver<T>(int? timeoutSeconds = null, bool includeDeleted = false) where T : BaseEntity<T>
        {
            var ret = NhSession.QueryOver<T>();

            if (timeoutSeconds != null && timeoutSeconds.Value >= 0)
                ret.SetTimeout(timeoutSeconds.Value);

            if (!includeDeleted && BaseEntity<T>.SoftDelete)
                ret.Where(e => e.isdeleted == false);

            return ret;
        }

        /// <summary>
        /// Applies the same soft-delete filter to a detached query, which is built without a
        /// session.
        /// </summary>
        public static QueryOver<T, T> DetachedQueryOver<T>(bool includeDeleted = false) where T : BaseEntity<T>
        {
            var ret = NHibernate.Criterion.QueryOver.Of<T>();

            if (!includeDeleted && BaseEntity<T>.SoftDelete)
                ret.Where(e => e.isdeleted == false);

            return ret;
        }

        /// <summary>
        /// Criteria form of the same filter, naming the isdeleted property by string.
        /// </summary>
        public ICriteria CreateCriteria<T>(bool includeDeleted = false) where T : BaseEntity<T>
        {
            ICriteria ret = NhSession.CreateCriteria<T>();

            if (!includeDeleted && BaseEntity<T>.SoftDelete)
                ret.Add(Restrictions.Eq("isdeleted", false));

            return ret;
        }

        /// <summary>
        /// Runs the body in this scope. On a root, any exception is traced and replaced by
        /// exceptionBody's result, or default(T) when none is given. On a child it is rethrown to
        /// the enclosing root.
        /// </summary>
        public T RunBody<T>(Func<DbScope, T> body, Type callerType = null, bool useNoCascadeFactory = false, bool runTransaction = false, IsolationLevel? isolationLevel = null, Func<Exception, T> exceptionBody = null, params Action[] rollbackActions)
        {
            try
            {
                BeginSession(useNoCascadeFactory);

                if (NhSession == null)
                    throw new InvalidOperationException("Database session unavailable: " + DbVars.CurrentCfgLastConnectionError);

                if (runTransaction)
                    BeginTransaction(isolationLevel, rollbackActions);

                var ret = body(this);

                if (runTransaction)
                    CommitTransaction();

                return ret;
            }
            catch (Exception ex)
            {
                T ret;

                try
                {
                    // The fallback result is computed first; the rollback in finally runs even if
                    // exceptionBody itself throws.
                    ret = exceptionBody != null ? exceptionBody(ex) : default(T);
                }
                finally
                {
                    // The rollback runs even when runTransaction is false. On a child scope it
                    // rethrows, so the trace and return below are reached only on a root.
                    RollbackTransaction(ex);
                }

                TraceHelper.Ex(ex, callerType ?? typeof(DbScope));
                return ret;
            }
            finally
            {
                // Closes the session only on a root; a child leaves it open for the enclosing
                // body.
                EndSession();
            }
        }

        /// <summary>
        /// Same as RunBody with runTransaction forced on.
        /// </summary>
        public T RunBodyTransaction<T>(Func<DbScope, T> body, Type callerType = null, bool useNoCascadeFactory = false, IsolationLevel? isolationLevel = null, Func<Exception, T> exceptionBody = null, params Action[] rollbackActions)
        {
            return RunBody(body, callerType: callerType, useNoCascadeFactory: useNoCascadeFactory, runTransaction: true, isolationLevel: isolationLevel, exceptionBody: exceptionBody, rollbackActions: rollbackActions);
        }

        /// <summary>
        /// Async twin of RunBody: the body, the commit and the rollback are awaited, with the same
        /// root and child rules.
        /// </summary>
        public async Task<T> RunBodyAsync<T>(Func<DbScope, Task<T>> body, Type callerType = null, bool useNoCascadeFactory = false, bool runTransaction = false, IsolationLevel? isolationLevel = null, Func<Exception, T> exceptionBody = null, params Action[] rollbackActions)
        {
            try
            {
                BeginSession(useNoCascadeFactory);

                if (NhSession == null)
                    throw new InvalidOperationException("Database session unavailable: " + DbVars.CurrentCfgLastConnectionError);

                if (runTransaction)
                    BeginTransaction(isolationLevel, rollbackActions);

                var ret = await body(this);

                // A failure in the awaited commit lands in the catch below, where the still-set
                // transaction is rolled back.
                if (runTransaction)
                    await CommitTransactionAsync();

                return ret;
            }
            catch (Exception ex)
            {
                T ret;

                try
                {
                    ret = exceptionBody != null ? exceptionBody(ex) : default(T);
                }
                finally
                {
                    await RollbackTransactionAsync(ex);
                }

                TraceHelper.Ex(ex, callerType ?? typeof(DbScope));
                return ret;
            }
            finally
            {
                EndSession();
            }
        }

        /// <summary>
        /// Same as RunBodyAsync with runTransaction forced on.
        /// </summary>
        public async Task<T> RunBodyTransactionAsync<T>(Func<DbScope, Task<T>> body, Type callerType = null, bool useNoCascadeFactory = false, IsolationLevel? isolationLevel = null, Func<Exception, T> exceptionBody = null, params Action[] rollbackActions)
        {
            return await RunBodyAsync(body, callerType: callerType, useNoCascadeFactory: useNoCascadeFactory, runTransaction: true, isolationLevel: isolationLevel, exceptionBody: exceptionBody, rollbackActions: rollbackActions);
        }

        public ISQLQuery CreateSQLQuery(string queryString, int? timeoutSeconds = null)
        {
            // On PostgreSQL the SQL Server-only statements run in their PostgreSQL form.
            if (SqlHelper.IsPostgreSql(DbVars.CurrentCfgConnectionString))
                queryString = DbUtils.ToPostgreSql(queryString);
            // Any non-null timeout is passed on as given.
            ISQLQuery ret = NhSession.CreateSQLQuery(queryString);
            if (timeoutSeconds != null)
                ret.SetTimeout(timeoutSeconds.Value);
            return ret;
        }

        /// <summary>
        /// Runs an HQL query on the shared session; unlike CreateSQLQuery, the text gets no
        /// PostgreSQL conversion.
        /// </summary>
        public IQuery CreateQuery(string queryString, int? timeoutSeconds = null)
        {
            IQuery ret = NhSession.CreateQuery(queryString);
            if (timeoutSeconds != null)
                ret.SetTimeout(timeoutSeconds.Value);
            return ret;
        }

        /// <summary>
        /// What Find's order step gets: Query is the query of the page, sorted with
        /// Query.OrderBy("property [DESC]").
        /// </summary>
        public class QueryOrder<T> where T : BaseEntity<T>
        {
            public QueryOrder(IQueryOver<T, T> query) { Query = query; }

            public IQueryOver<T, T> Query { get; }
        }

        /// <summary>
        /// A page of T: where filters and order sorts the query (either may be null), then skip
        /// rows are left out and take rows read (all when take is 0 or less). A timeout of 0 or
        /// less keeps the session's.
        /// </summary>
        public IList<T> Find<T>(Action<IQueryOver<T, T>> where, Action<QueryOrder<T>> order, int timeoutSeconds, int skip, int take) where T : BaseEntity<T>
        {
            // A timeout of 0 or less becomes null, so QueryOver sets none and the session's
            // default applies.
            var q = QueryOver<T>(timeoutSeconds > 0 ? timeoutSeconds : (int?)null);
            where?.Invoke(q);
            // The order step gets the same query wrapped, so its sort follows the where filters,
            // e.g. o => o.Query.OrderBy("name DESC").
            order?.Invoke(new QueryOrder<T>(q));
            // For example, skip 20 and take 10 read rows 21 to 30 of the sorted result.
            if (skip > 0)
                q.Skip(skip);
            if (take > 0)
                q.Take(take);
            return q.List();
        }

        /// <summary>
        /// One value over the rows of T that where keeps (all when null): select picks the
        /// projection, e.g. (q, s) => s.Select(Projections.RowCount()). The value comes converted
        /// to TR; no row gives default(TR).
        /// </summary>
        public TR Aggregate<T, TR>(Func<IQueryOver<T, T>, QueryOverProjectionBuilder<T>, QueryOverProjectionBuilder<T>> select, Action<IQueryOver<T, T>> where = null) where T : BaseEntity<T>
        {
            var q = QueryOver<T>();
            where?.Invoke(q);
            // The projection is read as one object. Convert.ChangeType then turns, for example, an
            // int row count of 42 into 42L when TR is long.
            var value = q.SelectList(s => select(q, s)).SingleOrDefault<object>();
            return value == null ? default : (TR)Convert.ChangeType(value, typeof(TR));
        }

        /// <summary>
        /// NHibernate's Load may return an uninitialized proxy without querying the database, so a
        /// missing row surfaces only when the proxy is used.
        /// </summary>
        public T Load<T>(object id) where T : BaseEntity<T>
        {
            return NhSession.Load<T>(id);
        }

        /// <summary>
        /// Detaches obj from the shared session, so later changes to it are no longer tracked or
        /// flushed.
        /// </summary>
        public void Evict(object obj)
        {
            NhSession.Evict(obj);
        }
    }
}
