/*
 * Exposes list, create, update, delete and reorder operations for periods over the POS API, each
 * answering with a JSON stream. Every operation first checks the caller against its own endpoint
 * and logs the result, and the four write operations also require write level before any database
 * work. A validated request then runs inside a DbScope body transaction whose final lambda logs
 * any exception it receives and answers with a generic error. Listing goes through
 * EntityListHelper with filtering, sorting and paging, while writes load or create Periods
 * entities, apply the request and turn the DbRR outcome into an EntityResult_Api.
 */
using JalsaLix.ApiContracts;
using Newtonsoft.Json;
using NHibernate.Engine;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        /// <summary>
        /// Returns one page of periods as a PagedResult_Api; a null request behaves like a default
        /// EntityListRequest_Api.
        /// </summary>
        public System.IO.Stream GetPeriods(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetPeriods);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            // A failed auth check writes a null payload, so the caller gets no IsError flag or
            // message here.
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<PagedResult_Api<Period_Api>>(null);

            EntityListRequest_Api req = request ?? new EntityListRequest_Api();

            // Client sort keys are mapped to entity property names, ignoring case, and
            // "displayweight" is passed as the default sort.
            string sort = EntityListHelper.ResolveSort(req.SortBy, "displayweight", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "period_name", "name" },
                { "period_display_weight", "displayweight" },
            });

            // The read runs at ReadUncommitted, so a listing may include rows from transactions
            // that have not yet committed.
            return new DbScope(null).RunBodyTransaction<System.IO.Stream>(dbScope =>
            {
                PagedResult_Api<Period_Api> result = EntityListHelper.RunList<Periods, Period_Api>(
                    dbScope,
                    query =>
                    {
                        // Unless the caller asks for inactive rows, only periods with isactive set
                        // are returned.
                        if (!req.IncludeInactive)
                            query.Where(p => p.isactive);

                        // MatchMode.Anywhere makes this a contains match on name, so a search for
                        // "un" matches both "Lunch" and "Brunch".
                        if (!string.IsNullOrWhiteSpace(req.Search))
                            query.WhereRestrictionOn(p => p.name).IsLike(req.Search, NHibernate.Criterion.MatchMode.Anywhere);
                    },
                    sort,
                    req.SortDesc,
                    req.PageIndex,
                    req.PageSize,
                    maxPageSize: 1000,
                    map: MapPeriod);

                // Logs the number of items on this page against the total before paging, for
                // example periods=25/130.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: periods={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted, ex =>
            {
                // Any exception from the query is logged and answered with a null page, the same
                // shape as an auth failure.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Period_Api>>(null);
            });
        }

        /// <summary>
        /// Checks run in order: auth, then write level, then a null request, so a caller without
        /// write permission gets the permission message even when the body is empty.
        /// </summary>
        public System.IO.Stream CreatePeriod(Period_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreatePeriod);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<EntityResult_Api<Period_Api>>(null);

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to create periods."
                });
            }

            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "Request is required."
                });
            }

            return new DbScope(null).RunBodyTransaction<System.IO.Stream>(dbScope =>
            {
                // The new entity is filled through ApplyPeriodEditable, the same helper
                // UpdatePeriod uses, so both paths take the same fields from the request.
                Periods entity = new Periods(dbScope, true);
                ApplyPeriodEditable(entity, request);

                DbRR createResult = entity.Save(dbScope);
                // A failed save sends the DbRR message back to the caller, with "Create failed."
                // used when that message is null.
                if (DbRRHelper.IsNotOk(createResult))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: create period FAILED ({DbRRHelper.GetResult(createResult)}): {DbRRHelper.GetMessage(createResult)}", false);
                    return WriteJsonResponse(new EntityResult_Api<Period_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(createResult) ?? "Create failed."
                    });
                }

                // The returned item is mapped from the entity after Save, not echoed from the
                // request.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created period {EntityHelper.GetId(entity)} by user {CurrentUser?.UserId}", false);
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    Item = MapPeriod(entity)
                });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                // An exception inside the scope is logged in full, but the caller only sees the
                // generic "Create failed." message.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "Create failed."
                });
            });
        }

        /// <summary>
        /// Updates the existing period named by request.period_id; an empty Guid is rejected before
        /// a scope is opened.
        /// </summary>
        public System.IO.Stream UpdatePeriod(Period_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdatePeriod);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<EntityResult_Api<Period_Api>>(null);

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to edit periods."
                });
            }

            if (request == null || request.period_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "A valid period id is required."
                });
            }

            return new DbScope(null).RunBodyTransaction<System.IO.Stream>(dbScope =>
            {
                // A missing row is reported as an error here, whereas DeletePeriod treats a
                // missing row as success.
                Periods entity = BaseEntity<Periods>.Get(dbScope, request.period_id);
                if (entity == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<Period_Api>
                    {
                        IsError = true,
                        Message = "Period not found."
                    });
                }

                ApplyPeriodEditable(entity, request);

                // A failed update returns the DbRR message, or "Update failed." when that message
                // is null.
                DbRR updateResult = entity.Update(dbScope);
                if (DbRRHelper.IsNotOk(updateResult))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: update period {EntityHelper.GetId(entity)} FAILED ({DbRRHelper.GetResult(updateResult)}): {DbRRHelper.GetMessage(updateResult)}", false);
                    return WriteJsonResponse(new EntityResult_Api<Period_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(updateResult) ?? "Update failed."
                    });
                }

                // The response carries the entity mapped after Update, so it shows the stored
                // values rather than the raw request.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated period {EntityHelper.GetId(entity)} by user {CurrentUser?.UserId}", false);
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    Item = MapPeriod(entity)
                });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "Update failed."
                });
            });
        }

        /// <summary>
        /// Deletes the period named by request.Id after the same auth, write-level and empty-id
        /// checks as UpdatePeriod.
        /// </summary>
        public System.IO.Stream DeletePeriod(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeletePeriod);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<EntityResult_Api<Period_Api>>(null);

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to delete periods."
                });
            }

            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "A valid period id is required."
                });
            }

            return new DbScope(null).RunBodyTransaction<System.IO.Stream>(dbScope =>
            {
                Periods entity = BaseEntity<Periods>.Get(dbScope, request.Id);
                // A period that does not exist gives an empty, non-error result, so repeating a
                // delete for the same id still reports success.
                if (entity == null)
                    return WriteJsonResponse(new EntityResult_Api<Period_Api> { });

                // A delete that fails returns the DbRR message, or "Delete failed." when that
                // message is null.
                DbRR deleteResult = entity.Delete(dbScope);
                if (DbRRHelper.IsNotOk(deleteResult))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: delete period {EntityHelper.GetId(entity)} FAILED ({DbRRHelper.GetResult(deleteResult)}): {DbRRHelper.GetMessage(deleteResult)}", false);
                    return WriteJsonResponse(new EntityResult_Api<Period_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(deleteResult) ?? "Delete failed."
                    });
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted period {EntityHelper.GetId(entity)} by user {CurrentUser?.UserId}", false);
                // Success is an EntityResult_Api with no Item and no error.
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "Delete failed."
                });
            });
        }

        /// <summary>
        /// Reassigns displayweight so that the periods sort in the order their ids appear in
        /// request.period_ids.
        /// </summary>
        public System.IO.Stream ReorderPeriods(PeriodReorderRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.ReorderPeriods);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (rrApiAuth.IsNotOk())
                return WriteJsonResponse<EntityResult_Api<Period_Api>>(null);

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to reorder periods."
                });
            }

            // A null request, a null id list and an empty list all get the same "No periods to
            // reorder." error.
            if (request?.period_ids == null || request.period_ids.Count == 0)
            {
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "No periods to reorder."
                });
            }

            return new DbScope(null).RunBodyTransaction<System.IO.Stream>(dbScope =>
            {
                var entities = new List<Periods>();
                // Empty Guids and ids with no row are skipped without error, so the reorder covers
                // only the periods found, kept in request order.
                foreach (Guid id in request.period_ids)
                {
                    if (id == Guid.Empty)
                        continue;

                    Periods entity = BaseEntity<Periods>.Get(dbScope, id);
                    if (entity != null)
                        entities.Add(entity);
                }

                // If none of the ids resolve, nothing is changed and an empty non-error result is
                // returned.
                if (entities.Count == 0)
                    return WriteJsonResponse(new EntityResult_Api<Period_Api> { });

                // Keep the existing display weight slots and reassign them in the requested order.
                List<int> originalWeights = entities
                    .Select(e => e.displayweight)
                    .OrderBy(w => w)
                    .ToList();

                // When two collected periods share a weight, the sorted slots cannot give a strict
                // order, so the list index is used instead. A repeated id in the request also adds
                // its weight twice and takes this path.
                bool hasDuplicateOriginals = originalWeights.Distinct().Count() != originalWeights.Count;

                for (int i = 0; i < entities.Count; i++)
                {
                    // Example: a request [C, A, B] with weights A=10, B=20, C=30 gives slots [10,
                    // 20, 30], so C becomes 10, A 20 and B 30, and periods outside the request
                    // keep their weights. With weights 5, 5 and 7 the index path assigns 0, 1 and
                    // 2 instead.
                    int assignedWeight = hasDuplicateOriginals ? i : originalWeights[i];

                    // Only periods whose weight actually changes are updated; in the example above
                    // all three change, but a request already in order writes nothing.
                    if (entities[i].displayweight != assignedWeight)
                    {
                        entities[i].displayweight = assignedWeight;
                        DbRR updateResult = entities[i].Update(dbScope);
                        // The first failed update stops the loop and returns its message; updates
                        // issued earlier in the loop were already made in the same scope.
                        if (DbRRHelper.IsNotOk(updateResult))
                        {
                            OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: reorder period {EntityHelper.GetId(entities[i])} FAILED ({DbRRHelper.GetResult(updateResult)}): {DbRRHelper.GetMessage(updateResult)}", false);
                            return WriteJsonResponse(new EntityResult_Api<Period_Api>
                            {
                                IsError = true,
                                Message = DbRRHelper.GetMessage(updateResult) ?? "Reorder failed."
                            });
                        }
                    }
                }

                // The logged count covers every period found, including those whose weight did not
                // change.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: reordered {entities.Count} periods by user {CurrentUser?.UserId}", false);
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                // Any exception during the loop is logged and the caller sees only "Reorder
                // failed.".
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Period_Api>
                {
                    IsError = true,
                    Message = "Reorder failed."
                });
            });
        }
    }
}
