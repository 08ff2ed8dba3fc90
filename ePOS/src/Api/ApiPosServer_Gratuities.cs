/*
 * HTTP endpoints that edit, delete and reorder gratuities, and list, create and edit revenue
 * centers. Every endpoint follows the same sequence: it authorizes the caller with CheckUser for
 * its own endpoint and logs the attempt, and write endpoints also check RequireWriteLevel and
 * validate the request. Each endpoint then runs its database work inside one DbScope transaction
 * and serializes an EntityResult_Api or PagedResult_Api as JSON. Exceptions raised in the
 * transaction body go to the final handler lambda, which logs the full exception and returns only
 * a short generic message. Any early return inside the body still goes through the same
 * transaction wrapper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        public Stream UpdateGratuity(Gratuity_Api request)
        {
            // Authorization is scoped to this endpoint inside the POS group, so each method passes
            // its own ApiEndpoints value rather than a shared one.
            RR rrApiAuth = CheckUser(OperationContext.Current, (ApiGroups?)ApiGroups.POS,
                (ApiEndpoints?)ApiEndpoints.UpdateGratuity);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            // A failed authorization returns a null payload rather than an error message, so the
            // caller gets no detail about why it was rejected.
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(null);

            if (!RequireWriteLevel()) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "You do not have permission to edit gratuities." });
            // The permission check runs before id validation, so a caller without write level gets
            // the permission message even when the request is empty.
            if (request == null || request.gratuity_id == Guid.Empty) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "A valid gratuity id is required." });

            return new DbScope().RunBodyTransaction<Stream>(dbScope =>
            {
                // The gratuity is loaded through the transaction's scope, so the later Update call
                // works on the same unit of work.
                Gratuities gratuity = BaseEntity<Gratuities>.Get(dbScope, request.gratuity_id);
                // Unlike DeleteGratuity, a missing row is an error here, because there is nothing
                // to apply the edits to.
                if (gratuity == null) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "Gratuity not found." });

                // The security profile named by the request is resolved in this same scope before
                // the editable fields are copied onto the entity, so a lookup and the write share
                // one transaction.
                ApplyGratuityEditable(gratuity, request, ResolveSecProfile(dbScope, request.gratuity_secprofile_id));

                DbRR rr = gratuity.Update(dbScope);
                // The database layer's own message is preferred; the fixed text is used only when
                // that message is null.
                if (DbRRHelper.IsNotOk(rr)) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Update failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated gratuity {EntityHelper.GetId(gratuity)} by user {CurrentUser?.UserId}");
                // The response echoes the entity as it stands after Update, mapped back to the API
                // shape, so the caller sees the stored values.
                return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { Item = MapGratuity(gratuity) });
            }, typeof(ApiPosServer), false, null,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                // Only the generic text reaches the client; the exception detail goes to the log
                // in the line above.
                return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "Update failed." });
            });
        }

        public Stream DeleteGratuity(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, (ApiGroups?)ApiGroups.POS,
                (ApiEndpoints?)ApiEndpoints.DeleteGratuity);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(null);

            if (!RequireWriteLevel()) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "You do not have permission to delete gratuities." });
            // The id comes from the generic delete request type's Id property, not from a
            // gratuity-specific field.
            if (request == null || request.Id == Guid.Empty) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "A valid gratuity id is required." });

            return new DbScope().RunBodyTransaction<Stream>(dbScope =>
            {
                Gratuities g = BaseEntity<Gratuities>.Get(dbScope, request.Id);
                // Already gone: nothing left to delete, so report success.
                if (g == null) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api>());

                DbRR rr = g.Delete(dbScope);
                // Delete failures report the database message when one exists and fall back to the
                // fixed text otherwise.
                if (DbRRHelper.IsNotOk(rr)) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Delete failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted gratuity {EntityHelper.GetId(g)} by user {CurrentUser?.UserId}");
                return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api>());
            }, typeof(ApiPosServer), false, null,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "Delete failed." });
            });
        }

        public Stream ReorderGratuities(EntityReorderRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, (ApiGroups?)ApiGroups.POS,
                (ApiEndpoints?)ApiEndpoints.ReorderGratuities);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(null);

            if (!RequireWriteLevel()) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "You do not have permission to reorder gratuities." });
            // A null request, a null id list and an empty list are all rejected before any
            // transaction is opened.
            if (request?.ids == null || request.ids.Count == 0) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "No gratuities to reorder." });

            return new DbScope().RunBodyTransaction<Stream>(dbScope =>
            {
                List<Gratuities> allRows = new List<Gratuities>();
                foreach (Guid id in request.ids)
                {
                    // Empty ids and ids with no matching row are skipped silently, so the reorder
                    // applies only to the rows that were found, in request order.
                    if (id == Guid.Empty) continue;
                    Gratuities g = BaseEntity<Gratuities>.Get(dbScope, id);
                    if (g != null) allRows.Add(g);
                }
                // When nothing matches, the call reports success with no changes.
                if (allRows.Count == 0) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api>());

                // Reuse the existing weights in the requested order; number sequentially when they collide.
                List<int> sortedWeights = allRows.Select(e => e.displayweight).OrderBy(w => w).ToList();
                // Duplicate ids in the request add the same row's weight twice, so they also
                // trigger sequential numbering.
                bool useSequential = sortedWeights.Distinct().Count() != sortedWeights.Count;

                for (int i = 0; i < allRows.Count; i++)
                {
                    // For example, requested rows A, B, C with weights 30, 10, 20 give sorted
                    // weights 10, 20, 30, so A=10, B=20, C=30. With weights 5, 5, 7 the weights
                    // collide, so the rows get 0, 1, 2 instead.
                    int newWeight = useSequential ? i : sortedWeights[i];
                    // Rows whose weight already equals the target are not written, so an unchanged
                    // order causes no updates.
                    if (allRows[i].displayweight != newWeight)
                    {
                        allRows[i].displayweight = newWeight;
                        DbRR rr = allRows[i].Update(dbScope);
                        // The first failed update ends the loop and returns its error. Rows
                        // updated before it were written in the same transaction.
                        if (DbRRHelper.IsNotOk(rr)) return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Reorder failed." });
                    }
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: reordered {allRows.Count} gratuities by user {CurrentUser?.UserId}");
                return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api>());
            }, typeof(ApiPosServer), false, null,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "Reorder failed." });
            });
        }

        /// <summary>
        /// Converts a revenue center entity into its API shape. The id is read through
        /// EntityHelper.GetId rather than from a property on the entity.
        /// </summary>
        private static RevenueCenter_Api MapRevCenter(RevCenters r) => new RevenueCenter_Api
        {
            revcenter_id = EntityHelper.GetId(r),
            revcenter_name = r.name,
            revcenter_descr = r.descr,
            revcenter_is_active = r.isactive,
        };

        public Stream GetRevenueCenters(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, (ApiGroups?)ApiGroups.POS,
                (ApiEndpoints?)ApiEndpoints.GetRevenueCenters);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<PagedResult_Api<RevenueCenter_Api>>(null);

            // A null request is replaced by a default one, so filtering, sorting and paging fall
            // back to that object's defaults.
            EntityListRequest_Api req = request ?? new EntityListRequest_Api();
            // Client sort keys are translated to entity property names, matching
            // case-insensitively, with "name" as the fallback. For example, "REVCENTER_NAME"
            // becomes "name".
            string sort = EntityListHelper.ResolveSort(req.SortBy, "name",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "revcenter_name", "name" } });

            return new DbScope().RunBodyTransaction<Stream>(dbScope =>
            {
                PagedResult_Api<RevenueCenter_Api> result = EntityListHelper.RunList<RevCenters, RevenueCenter_Api>(
                    dbScope,
                    q => {
                        // Inactive centers are filtered out unless the request asks for them.
                        if (!req.IncludeInactive) q.Where(x => x.isactive);
                        // The search text matches anywhere in the name as a LIKE pattern. Blank or
                        // whitespace-only search text adds no filter.
                        if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere);
                    },
                    sort, req.SortDesc, req.PageIndex, req.PageSize, 1000,
                    r => MapRevCenter(r));

                // Logs the number of items in this page against the total count before paging.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: revcenters={result.Items.Count}/{result.TotalCount}");
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                // A listing failure returns a null payload rather than an error message.
                return WriteJsonResponse<PagedResult_Api<RevenueCenter_Api>>(null);
            });
        }

        public Stream CreateRevenueCenter(RevenueCenter_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, (ApiGroups?)ApiGroups.POS,
                (ApiEndpoints?)ApiEndpoints.CreateRevenueCenter);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(null);

            if (!RequireWriteLevel()) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = "You do not have permission to create revenue centers." });
            if (request == null) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = "Request is required." });

            return new DbScope().RunBodyTransaction<Stream>(dbScope =>
            {
                // Any revcenter_id in the request is ignored. The new entity gets its id when Save
                // runs, and the response reads it back through MapRevCenter.
                RevCenters rc = new RevCenters { name = request.revcenter_name, descr = request.revcenter_descr, isactive = request.revcenter_is_active };

                DbRR rr = rc.Save(dbScope);
                if (DbRRHelper.IsNotOk(rr)) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Create failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created revcenter {EntityHelper.GetId(rc)} by user {CurrentUser?.UserId}");
                return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { Item = MapRevCenter(rc) });
            }, typeof(ApiPosServer), false, null,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = "Create failed." });
            });
        }

        public Stream UpdateRevenueCenter(RevenueCenter_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, (ApiGroups?)ApiGroups.POS,
                (ApiEndpoints?)ApiEndpoints.UpdateRevenueCenter);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(null);

            if (!RequireWriteLevel()) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = "You do not have permission to edit revenue centers." });
            // Update needs a non-empty id, while create accepts a request without one.
            if (request == null || request.revcenter_id == Guid.Empty) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = "A valid revenue center id is required." });

            return new DbScope().RunBodyTransaction<Stream>(dbScope =>
            {
                RevCenters rc = BaseEntity<RevCenters>.Get(dbScope, request.revcenter_id);
                if (rc == null) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = "Revenue center not found." });

                // All three fields are overwritten unconditionally, so this is a full replacement:
                // values left out of the request overwrite the stored ones.
                rc.name = request.revcenter_name;
                rc.descr = request.revcenter_descr;
                rc.isactive = request.revcenter_is_active;

                DbRR rr = rc.Update(dbScope);
                if (DbRRHelper.IsNotOk(rr)) return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Update failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated revcenter {EntityHelper.GetId(rc)} by user {CurrentUser?.UserId}");
                // The response is built from the updated entity rather than the request, so it
                // reflects what Update stored.
                return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { Item = MapRevCenter(rc) });
            }, typeof(ApiPosServer), false, null,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<RevenueCenter_Api>>(new EntityResult_Api<RevenueCenter_Api> { IsError = true, Message = "Update failed." });
            });
        }
    }
}
