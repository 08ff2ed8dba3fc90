/*
 * Serves kitchen notes, which are Articles rows of type KitchenNote, through list, create, update
 * and delete API calls. Each public method checks the caller with CheckUser, and for writes also
 * RequireWriteLevel, then does its database work inside a DbScope transaction and returns a JSON
 * stream. Create and update copy the request fields onto the entity, replace its printer groups
 * through SetArticleDevGroups, and answer with the saved entity mapped back by MapKitchenNote.
 * MapKitchenNote calls InitArticleDevGroups first, so the device group links and their names are
 * read before AllDevGroups and AllDevGroupsNames are used.
 */
using DataDb.Api;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using static StandardDataDb.Entities.Articles;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        /// <summary>
        /// Builds the API view of a kitchen note. Printer group ids keep only the groups where
        /// IsInit() is true, and a null AllDevGroups gives an empty list rather than null.
        /// </summary>
        private static KitchenNote_Api MapKitchenNote(Articles a)
        {
            // Touches the link collection and each linked group's name before AllDevGroups and
            // AllDevGroupsNames are read below.
            InitArticleDevGroups(a);
            return new KitchenNote_Api
            {
                kitchennote_id = a.GetId(),
                kitchennote_name = a.name,
                kitchennote_is_open_name = a.isopenname,
                kitchennote_receiptname = a.receiptname,
                kitchennote_is_active = a.isactive,
                kitchennote_printer_group_ids = a.AllDevGroups != null ? a.AllDevGroups.Where(d => d.IsInit()).Select(d => d.GetId()).ToList() : new List<Guid>(),
                kitchennote_printer_groups_display = a.AllDevGroupsNames
            };
        }

        /// <summary>
        /// Replaces the note's printer groups with the groups found for the given ids. A null list
        /// leaves them as they are and an empty list assigns an empty set. Ids with no matching
        /// DevGroups row are dropped without error, so ids {A, X} where only A exists give one
        /// group.
        /// </summary>
        private static void SetArticleDevGroups(DbScope dbScope, Articles ent, List<Guid> ids)
        {
            if (ids == null) return;

            // Reading Count touches the existing link collection, so a lazily loaded collection is
            // initialised before AllDevGroups is reassigned.
            _ = ent.article2devgroups.Count;

            ent.AllDevGroups = ids.Select(id => BaseEntity<DevGroups>.Get(dbScope, id)).Where(d => d != null).ToList();
        }

        /// <summary>
        /// Walks the links and reads each device group's name, so lazily loaded links and groups
        /// are initialised. A null article, a null collection, a null link and a link without a
        /// group are all skipped.
        /// </summary>
        private static void InitArticleDevGroups(Articles a)
        {
            if (a?.article2devgroups == null) return;
            _ = a.article2devgroups.Count;
            foreach (var a2d in a.article2devgroups)
            {
                if (a2d == null) continue;
                var dg = a2d.devgroup;
                if (dg == null) continue;
                _ = dg.name;
            }
        }

        /// <summary>
        /// Returns one page of kitchen notes. An auth failure yields a JSON null body rather than
        /// an error result.
        /// </summary>
        public Stream GetKitchenNotes(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetKitchenNotes);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<PagedResult_Api<KitchenNote_Api>>(null);

            // A missing request is treated as all defaults, so the call still returns a list.
            var req = request ?? new EntityListRequest_Api();
            // kitchennote_name is the only accepted API sort key. It is matched case-insensitively
            // and maps to the name column, which is also the default sort.
            var sort = EntityListHelper.ResolveSort(req.SortBy, nameof(Articles.name), new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { nameof(KitchenNote_Api.kitchennote_name), nameof(Articles.name) }
            });

            // Reads run under ReadUncommitted, so a page can include rows from transactions that
            // have not yet committed. The exceptionBody lambda supplies the reply if the body
            // throws.
            return (new DbScope(null)).RunBodyTransaction<Stream>(dbScope =>
            {
                var paged = EntityListHelper.RunList<Articles, KitchenNote_Api>(
                    dbScope,
                    q =>
                    {
                        // Restricts the list to kitchen-note articles. Inactive notes are dropped
                        // unless IncludeInactive is set, and a non-blank Search keeps names that
                        // contain it anywhere, e.g. "cold" matches "No cold drinks".
                        q.Where(a => a.type == (int)ArticleType.KitchenNote);
                        if (!req.IncludeInactive) q.Where(a => a.isactive);
                        if (!string.IsNullOrWhiteSpace(req.Search))
                            q.WhereRestrictionOn(a => a.name).IsLike(req.Search, MatchMode.Anywhere);
                    },
                    sort,
                    req.SortDesc,
                    req.PageIndex,
                    req.PageSize,
                    maxPageSize: 1000,
                    MapKitchenNote);

                // Logs the page count against the total, e.g. kitchennotes=20/57.
                OnApiLog($"Out: {rrApiAuth.GetText()}: kitchennotes={paged.Items.Count}/{paged.TotalCount}");
                return WriteJsonResponse(paged);
            },
            typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<KitchenNote_Api>>(null);
            }
            );
        }

        /// <summary>
        /// Runs its checks in order: auth, then write level, then a non-null request. None of these
        /// checks opens a database scope.
        /// </summary>
        public Stream CreateKitchenNote(KitchenNote_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateKitchenNote);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<KitchenNote_Api>>(null);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "You do not have permission to create kitchen notes." });
            if (request == null)
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "Request is required." });

            return (new DbScope(null)).RunBodyTransaction<Stream>(dbScope =>
            {
                // The entity is built inside the scope, so Save and the device group lookups in
                // SetArticleDevGroups share this dbScope.
                var ent = new Articles(dbScope, ArticleType.KitchenNote, false, true);
                ent.name = request.kitchennote_name;
                ent.isopenname = request.kitchennote_is_open_name;
                ent.receiptname = request.kitchennote_receiptname;
                ent.isactive = request.kitchennote_is_active;
                SetArticleDevGroups(dbScope, ent, request.kitchennote_printer_group_ids);

                // A failed Save returns its own message, or "Create failed." if it has none. On
                // success the response carries the new id and the mapped fields.
                var drr = ent.Save(dbScope);
                if (drr.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = drr.GetMessage() ?? "Create failed." });

                OnApiLog($"Out: {rrApiAuth.GetText()}: created kitchennote {ent.GetId()} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { Item = MapKitchenNote(ent) });
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "Create failed." });
            }
            );
        }

        /// <summary>
        /// Overwrites every editable field with whatever the request holds, so the caller must send
        /// the full note, not just the changed fields.
        /// </summary>
        public Stream UpdateKitchenNote(KitchenNote_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateKitchenNote);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<KitchenNote_Api>>(null);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "You do not have permission to edit kitchen notes." });
            // A null request or an empty id is rejected before any database access.
            if (request?.kitchennote_id == null || request.kitchennote_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "A valid kitchen note id is required." });

            return (new DbScope(null)).RunBodyTransaction<Stream>(dbScope =>
            {
                var ent = BaseEntity<Articles>.Get(dbScope, request.kitchennote_id);
                // The type check keeps this endpoint from editing articles that are not kitchen
                // notes. Both a missing id and a wrong type report "not found".
                if (ent == null || ent.type != (int)ArticleType.KitchenNote)
                    return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "Kitchen note not found." });

                ent.name = request.kitchennote_name;
                ent.isopenname = request.kitchennote_is_open_name;
                ent.receiptname = request.kitchennote_receiptname;
                ent.isactive = request.kitchennote_is_active;
                // Printer groups change only when the request carries an id list.
                SetArticleDevGroups(dbScope, ent, request.kitchennote_printer_group_ids);

                var drr = ent.Update(dbScope);
                if (drr.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = drr.GetMessage() ?? "Update failed." });

                OnApiLog($"Out: {rrApiAuth.GetText()}: updated kitchennote {ent.GetId()} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { Item = MapKitchenNote(ent) });
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "Update failed." });
            }
            );
        }

        public Stream DeleteKitchenNote(EntityDeleteRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteKitchenNote);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<KitchenNote_Api>>(null);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "You do not have permission to delete kitchen notes." });
            if (request?.Id == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "A valid kitchen note id is required." });

            return (new DbScope(null)).RunBodyTransaction<Stream>(dbScope =>
            {
                var ent = BaseEntity<Articles>.Get(dbScope, request.Id);
                // An unknown id or an article of another type returns an empty result with no
                // error, the same shape as a successful delete, so a repeated delete does not
                // fail.
                if (ent == null || ent.type != (int)ArticleType.KitchenNote)
                    return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api>());

                // A delete refused by the entity layer returns its message, or "Delete failed." if
                // it has none.
                var drr = ent.Delete(dbScope);
                if (drr.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = drr.GetMessage() ?? "Delete failed." });

                OnApiLog($"Out: {rrApiAuth.GetText()}: deleted kitchennote {ent.GetId()} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api>());
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<KitchenNote_Api> { IsError = true, Message = "Delete failed." });
            }
            );
        }
    }
}
