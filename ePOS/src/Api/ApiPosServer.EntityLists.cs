/*
 * Serves paged, sorted and searchable lists of articles, end-of-day records, groups, departments
 * and app settings as JSON streams, and creates app settings. Each endpoint runs the same
 * sequence: CheckUser authorises the caller for that endpoint, OnApiLog records the request and
 * the outcome, a missing request becomes a default one, and a client sort key is translated to an
 * entity property. The query then runs inside DbScope.RunBodyTransaction. List reads use
 * ReadUncommitted isolation. The last delegate passed to RunBodyTransaction receives the
 * exception, logs it and returns a null or error payload. Both settings endpoints add a second
 * gate, RequireDebugReadLevel, after the endpoint check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Web;
using System.Web.Security;
using DataDb.Api;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        /// <summary>
        /// Lists articles through EntityListHelper.RunList, which receives the filter, the resolved
        /// sort, the paging values and MapArticle, and returns the page together with its total
        /// count.
        /// </summary>
        public Stream GetArticles(EntityListRequest_Api request)
        {
            // Authorisation runs before any request data is read, so an unauthorised caller gets a
            // null payload and no database work is done.
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetArticles);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(value: (PagedResult_Api<Article_Api>)null);

            // A null body is replaced with defaults so the property reads below cannot throw.
            var req = request ?? new EntityListRequest_Api();
            // The lookup is case-insensitive, so "Article_PLU" resolves to "plu". The fallback is
            // "name".
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "article_name", "name" },
                { "article_plu", "plu" },
                { "article_created", "created" }
            });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var result = EntityListHelper.RunList<Articles, Article_Api>(dbScope, q =>
                {
                    // Only rows with type 0 are listed. Inactive rows are also dropped unless
                    // IncludeInactive is set.
                    q.Where(a => a.type == 0);
                    if (!req.IncludeInactive) q.Where(a => a.isactive);
                    // MatchMode.Anywhere makes this a contains match, so a search of "cola" also
                    // matches "Coca Cola".
                    if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(a => a.name).IsLike(req.Search, MatchMode.Anywhere);
                },
                sort, req.SortDesc, req.PageIndex, req.PageSize, maxPageSize: 1000, map: MapArticle);

                // Logs the page size actually returned against the total. For example,
                // "articles=50/1234" means 50 rows on this page out of 1234 matches.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: articles={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse(result);
            },
            typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + $": {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(value: (PagedResult_Api<Article_Api>)null);
            });
        }

        /// <summary>
        /// Unlike the other lists, this one builds its own row query and count query instead of
        /// calling RunList, so paging and totals are assembled here.
        /// </summary>
        public Stream GetEods(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetEods);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(value: (PagedResult_Api<Eod_Api>)null);

            var req = request ?? new EntityListRequest_Api();
            var sort = EntityListHelper.ResolveSort(req.SortBy, "nr", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "eod_nr", "nr" },
                { "eod_started", "started" },
                { "eod_ended", "ended" }
            });
            // EOD's natural order is most-recent-first — fall back to nr DESC when no explicit sort.
            var desc = string.IsNullOrWhiteSpace(req.SortBy) || req.SortDesc;

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // The ordering is a plain string. With no SortBy it becomes "nr DESC". With SortBy
                // "eod_started" and SortDesc false it becomes "started".
                var items = dbScope.Find<Eods>(
                    q =>
                    {
                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            // This search filter is repeated in the count query below. Both
                            // filters must change together, or TotalCount will no longer match the
                            // listed rows.
                            q.WhereRestrictionOn(e => e.nr).IsLike(req.Search, MatchMode.Anywhere);
                        }
                    },
                    q => q.Query.OrderBy(sort + (desc ? " DESC" : "")),
                    0, req.Skip, req.Take);
                // Counts rows with the same filter but without ordering or paging, then narrows
                // the long row count to int.
                var total = (int)(long)dbScope.Aggregate<Eods, long>((q, s) => s.Select(Projections.RowCount()),
                    q =>
                    {
                        if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(e => e.nr).IsLike(req.Search, MatchMode.Anywhere);
                    });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: eods={items.Count}/{total}", false);
                // The page fields are copied from the request as given, while the rows were
                // fetched with Skip and Take, so the client must send values that describe the
                // same window.
                return WriteJsonResponse(new PagedResult_Api<Eod_Api>
                {
                    Items = items.Select(MapEod).ToList(), TotalCount = total, PageIndex = req.PageIndex, PageSize = req.PageSize
                });
            },
            typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + $": {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(value: (PagedResult_Api<Eod_Api>)null);
            });
        }

        /// <summary>
        /// Lists groups of type 0. There is no IncludeInactive filter here, so active and inactive
        /// groups both appear.
        /// </summary>
        public Stream GetGroups(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetGroups);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(value: (PagedResult_Api<Group_Api>)null);

            var req = request ?? new EntityListRequest_Api();
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "group_name", "name" },
                { "group_nr", "nr" }
            });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var result = EntityListHelper.RunList<Groups, Group_Api>(dbScope, q =>
                {
                    // The type filter is always applied, whatever the request contains.
                    q.Where(g => g.type == 0);
                    if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(g => g.name).IsLike(req.Search, MatchMode.Anywhere);
                },
                sort, req.SortDesc, req.PageIndex, req.PageSize, maxPageSize: 1000, map: MapGroup);

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: groups={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse(result);
            },
            typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + $": {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(value: (PagedResult_Api<Group_Api>)null);
            });
        }

        /// <summary>
        /// Lists departments with no type filter. Inactive ones are hidden unless requested.
        /// </summary>
        public Stream GetDepartments(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetDepartments);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(value: (PagedResult_Api<Department_Api>)null);

            var req = request ?? new EntityListRequest_Api();
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "department_name", "name" }
            });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var result = EntityListHelper.RunList<Departments, Department_Api>(dbScope, q =>
                {
                    if (!req.IncludeInactive) q.Where(d => d.isactive);
                    if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(d => d.name).IsLike(req.Search, MatchMode.Anywhere);
                },
                sort, req.SortDesc, req.PageIndex, req.PageSize, maxPageSize: 1000, map: MapDepartment);

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: departments={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse(result);
            },
            typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + $": {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(value: (PagedResult_Api<Department_Api>)null);
            });
        }

        /* ===== App settings ===== */

        /// <summary>Slim view of AppSetts. Reads are gated by <see cref="ApiEndpoints.GetAppSettings"/> via the
        /// standard <c>CheckUser</c> flow, then by RequireDebugReadLevel for a second gate enforced server-side.</summary>
        public Stream GetAppSettings(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetAppSettings);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(value: (PagedResult_Api<AppSetting_Api>)null);

            // A caller who passes the endpoint check but lacks the debug read level gets the same
            // null payload as one who failed authorisation.
            if (!RequireDebugReadLevel()) return WriteJsonResponse(value: (PagedResult_Api<AppSetting_Api>)null);

            var req = request ?? new EntityListRequest_Api();
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "setting_name", "name" }
            });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // Settings are searched by name only, and every scope is included in the list.
                var result = EntityListHelper.RunList<AppSetts, AppSetting_Api>(dbScope, q =>
                {
                    if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(a => a.name).IsLike(req.Search, MatchMode.Anywhere);
                },
                sort, req.SortDesc, req.PageIndex, req.PageSize, maxPageSize: 1000, map: MapAppSetting);

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: settings={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse(result);
            },
            typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + $": {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(value: (PagedResult_Api<AppSetting_Api>)null);
            });
        }

        /// <summary>Creates a setting. Endpoint gate is <see cref="ApiEndpoints.CreateAppSetting"/>; the
        /// debug read level gate applies on top — a user who can't read the settings can't create either.</summary>
        public Stream CreateAppSetting(AppSetting_Api request)
        {
            // Creation validates the input first, then resolves the scope target, writes through
            // TryWriteSetting and reads the setting back.
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateAppSetting);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse(value: (EntityResult_Api<AppSetting_Api>)null);

            // Unlike the list endpoint, this gate returns an error message instead of null, so the
            // client can show why it was refused.
            if (!RequireDebugReadLevel()) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "You do not have permission to manage settings."});

            // The name is trimmed first, so an input of "  " counts as empty and gets the
            // "required" error.
            var name = request?.setting_name?.Trim();
            if (string.IsNullOrEmpty(name)) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "A setting name is required."});
            // Protected names are refused before any transaction is opened.
            if (IsProtectedSettingName(name)) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "This setting is protected and can't be changed here."});

            // The isolation argument is null here rather than ReadUncommitted, because this body
            // writes.
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // At most one of these three is set, chosen by the scope type. All three null
                // means the setting is global.
                CashRegisters cashRegister = null;
                UserJobs userJob = null;
                Users user = null;

                var scopeType = request.setting_scope_type;
                // An empty scope type, or "Global" in any letter case, skips target resolution
                // entirely.
                if (!string.IsNullOrEmpty(scopeType) && !scopeType.Equals("Global", StringComparison.OrdinalIgnoreCase))
                {
                    // A missing scope id turns into Guid.Empty and is rejected, so every
                    // non-global scope needs a target.
                    var scopeId = request.setting_scope_id ?? Guid.Empty;
                    if (scopeId == Guid.Empty) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "Pick a target for the chosen scope."});

                    if (scopeType.Equals("CashRegister", StringComparison.OrdinalIgnoreCase))
                    {
                        // Each scope type loads its target entity, and an id that matches nothing
                        // is reported as not found before anything is written.
                        cashRegister = BaseEntity<CashRegisters>.Get(dbScope, scopeId);
                        if (cashRegister == null) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "Cash register not found."});
                    }
                    else if (scopeType.Equals("User", StringComparison.OrdinalIgnoreCase))
                    {
                        user = BaseEntity<Users>.Get(dbScope, scopeId);
                        if (user == null) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "User not found."});
                    }
                    else if (scopeType.Equals("UserJob", StringComparison.OrdinalIgnoreCase))
                    {
                        userJob = BaseEntity<UserJobs>.Get(dbScope, scopeId);
                        if (userJob == null) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "User job not found."});
                    }
                    else return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "Unknown scope."});
                }

                // The name, value type, value and scope targets are passed to TryWriteSetting.
                // When it fails, its error text is returned unchanged as the message.
                if (!TryWriteSetting(dbScope, name, request.setting_value_type, request.setting_value,
                        cashRegister, userJob, user, out var err))
                    return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = err});

                // The log shows an empty scope type as "Global", matching how the branch above
                // treats it.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created setting '{name}' ({(string.IsNullOrEmpty(scopeType) ? "Global" : scopeType)}) by user {CurrentUser?.UserId}", false);
                // Reads the setting back for the same name and targets with fResetCache set. If
                // nothing is found, Item is null but IsError stays unset.
                var created = AppSetts.GetCached(name, cashRegister, userJob, user, fResetCache: true);
                return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ Item = created != null ? MapAppSetting(created) : null });
            },
            typeof(ApiPosServer), false, null,
            ex =>
            {
                OnApiLogEx("In: " + RRHelper.GetText(rrApiAuth) + $": {ex}", typeof(ApiPosServer));
                // The exception detail goes only to the log. The client receives the generic
                // "Create failed." message.
                return WriteJsonResponse(new EntityResult_Api<AppSetting_Api>{ IsError = true, Message = "Create failed." });
            });
        }
    }
}
