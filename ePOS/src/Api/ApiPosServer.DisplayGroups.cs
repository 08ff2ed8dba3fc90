/*
 * Serves the POS API's display-group endpoints: a paged list, a single fetch, create, update,
 * delete and a reorder that reshuffles display weights. Every endpoint follows the same path.
 * CheckUser authenticates the caller for the endpoint, and the result is logged. Mutating calls
 * also pass RequireWriteLevel. The request is validated before any database work, and the body
 * runs inside a DbScope transaction that returns a JSON stream. Reads run at ReadUncommitted,
 * while writes pass null for the isolation level. Each exception handler logs the exception text
 * and returns either a null payload or an error result, so callers get a response rather than an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using JalsaLix.ApiContracts;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        // ─── Display Groups (order display grouping) ─────────────────────────

        public System.IO.Stream GetDisplayGroups(EntityListRequest_Api request)
        {
            // The endpoint identifier passed here selects which permission is checked, and
            // rrApiAuth's text is reused as the prefix of every later log line for this call.
            RR rrApiAuth = CheckUser(OperationContext.Current,
                ApiGroups.POS, ApiEndpoints.GetDisplayGroups);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            // A failed authentication answers with a null payload rather than an error object,
            // unlike the validation failures further down, which carry an IsError message.
            if (rrApiAuth.IsNotOk())
            {
                return WriteJsonResponse<PagedResult_Api<DisplayGroup_Api>>(null);
            }
            // A missing body is replaced by a default request, so the list still runs with
            // whatever paging, sort and filter defaults EntityListRequest_Api has.
            var req = request ?? new EntityListRequest_Api();
            // Client-facing sort keys are translated to entity property names through a
            // case-insensitive map, with "name" passed as the fallback. For example, SortBy
            // "DisplayGroup_Display_Weight" resolves to "displayweight".
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    { "displaygroup_name", "name" },
                    { "displaygroup_display_weight", "displayweight" }
                });
            // The list is read-only, so it runs at ReadUncommitted and may see rows that other
            // transactions have not yet committed.
            return new DbScope(null, false).RunBodyTransaction<System.IO.Stream>((dbScope) =>
            {
                // RunList takes the filter callback, sort, paging values and the MapDisplayGroup
                // projection, and returns a page carrying both the mapped items and a total count.
                var page = EntityListHelper.RunList<DisplayGroups, DisplayGroup_Api>(
                    dbScope,
                    q =>
                    {
                        // Inactive groups are filtered out unless the caller explicitly asks to
                        // include them.
                        if (!req.IncludeInactive)
                        {
                            q.Where(x => x.isactive);
                        }
                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            // MatchMode.Anywhere makes this a substring LIKE match, so a search of
                            // "bar" matches a group named "Main Bar".
                            q.WhereRestrictionOn(x => x.name).IsLike(req.Search,
                                NHibernate.Criterion.MatchMode.Anywhere);
                        }
                    },
                    sort, req.SortDesc, req.PageIndex, req.PageSize, 1000,
                    MapDisplayGroup);
                // The log records the page size against the total, e.g. "displaygroups=20/57" for
                // the first page of 57 matching rows.
                OnApiLog($"Out: {rrApiAuth.GetText()}: displaygroups={page.Items.Count}/{page.TotalCount}", false);
                return WriteJsonResponse(page);
            },
            typeof(ApiPosServer),
            false,
            IsolationLevel.ReadUncommitted,
            (ex) =>
            {
                // The handler swallows the exception after logging it and returns the same null
                // payload as an authentication failure.
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<DisplayGroup_Api>>(null);
            });
        }

        public System.IO.Stream GetDisplayGroup(EntityByIdRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current,
                ApiGroups.POS, ApiEndpoints.GetDisplayGroup);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk())
            {
                return WriteJsonResponse<EntityResult_Api<DisplayGroup_Api>>(null);
            }
            // An absent request and the empty Guid are both rejected before a database scope is
            // opened.
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "A valid display group id is required."
                });
            }
            return new DbScope(null, false).RunBodyTransaction<System.IO.Stream>((dbScope) =>
            {
                // A null result from Get is reported as a not-found error rather than thrown.
                var displayGroup = DisplayGroups.Get(dbScope, request.Id);
                if (displayGroup == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                    {
                        IsError = true,
                        Message = "Display group not found."
                    });
                }
                // Of these endpoints, only the detail fetch fills displaygroup_options from
                // DisplayEnts; the list relies on MapDisplayGroup alone.
                var resultItem = MapDisplayGroup(displayGroup);
                // Include assigned displays
                resultItem.displaygroup_options = DisplayEnts.List(dbScope, displayGroup)
                    .Select(MapDisplayOption)
                    .ToList();
                OnApiLog($"Out: {rrApiAuth.GetText()}: display group {EntityHelper.GetId(displayGroup)} options={resultItem.displaygroup_options.Count}", false);
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    Item = resultItem
                });
            },
            typeof(ApiPosServer),
            false,
            IsolationLevel.ReadUncommitted,
            (ex) =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<DisplayGroup_Api>>(null);
            });
        }

        public System.IO.Stream CreateDisplayGroup(DisplayGroup_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current,
                ApiGroups.POS, ApiEndpoints.CreateDisplayGroup);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk())
            {
                return WriteJsonResponse<EntityResult_Api<DisplayGroup_Api>>(null);
            }
            // Authentication alone is not enough for mutations; the caller must also hold write
            // level, and failing this check returns a readable message instead of null.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "You do not have permission to create display groups."
                });
            }
            // Create has no id to check, so only a missing body is rejected here.
            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "Request is required."
                });
            }
            // Passing null instead of an isolation level leaves the choice to RunBodyTransaction's
            // own handling for write operations.
            return new DbScope(null, false).RunBodyTransaction<System.IO.Stream>((dbScope) =>
            {
                var created = new DisplayGroups(dbScope, true);
                created.name = request.displaygroup_name;
                created.descr = request.displaygroup_descr;
                // Fields are copied straight from the request, so any value the client omits
                // arrives as its deserialized default.
                created.isactive = request.displaygroup_is_active;
                // Display options are applied before Save, inside the same transaction body, so
                // the group and its options are written in one scope.
                ApplyDisplayOptions(dbScope, created, request.displaygroup_options);
                // Save reports failure through its result rather than by throwing. The entity's
                // message is passed back to the client, with "Create failed." used when the
                // message is null.
                var rr = created.Save(dbScope);
                if (rr.IsNotOk())
                {
                    OnApiLog($"Out: {rrApiAuth.GetText()}: create display group FAILED ({rr.GetResult()}): {rr.GetMessage()}", false);
                    return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                    {
                        IsError = true,
                        Message = rr.GetMessage() ?? "Create failed."
                    });
                }
                // CurrentUser is accessed null-conditionally, so the log line still forms when no
                // current user is set.
                OnApiLog($"Out: {rrApiAuth.GetText()}: created display group {EntityHelper.GetId(created)} by user {CurrentUser?.UserId.ToString()}", false);
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    Item = MapDisplayGroup(created)
                });
            },
            typeof(ApiPosServer),
            false,
            null,
            (ex) =>
            {
                // Unlike the read endpoints, write failures from exceptions return an IsError
                // result with a generic message.
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "Create failed."
                });
            });
        }

        public System.IO.Stream UpdateDisplayGroup(DisplayGroup_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current,
                ApiGroups.POS, ApiEndpoints.UpdateDisplayGroup);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk())
            {
                return WriteJsonResponse<EntityResult_Api<DisplayGroup_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "You do not have permission to edit display groups."
                });
            }
            // Update identifies its target by displaygroup_id inside the payload itself, not by a
            // separate id request.
            if (request == null || request.displaygroup_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "A valid display group id is required."
                });
            }
            return new DbScope(null, false).RunBodyTransaction<System.IO.Stream>((dbScope) =>
            {
                var target = DisplayGroups.Get(dbScope, request.displaygroup_id);
                if (target == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                    {
                        IsError = true,
                        Message = "Display group not found."
                    });
                }
                // Update replaces the name, description and active flag wholesale, not as a patch.
                // A request that leaves out the name overwrites it with the deserialized default.
                target.name = request.displaygroup_name;
                target.descr = request.displaygroup_descr;
                target.isactive = request.displaygroup_is_active;
                ApplyDisplayOptions(dbScope, target, request.displaygroup_options);
                // Existing entities go through Update rather than Save, and failures are handled
                // the same way as in create.
                var rr = target.Update(dbScope);
                if (rr.IsNotOk())
                {
                    OnApiLog($"Out: {rrApiAuth.GetText()}: update display group {EntityHelper.GetId(target)} FAILED ({rr.GetResult()}): {rr.GetMessage()}", false);
                    return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                    {
                        IsError = true,
                        Message = rr.GetMessage() ?? "Update failed."
                    });
                }
                OnApiLog($"Out: {rrApiAuth.GetText()}: updated display group {EntityHelper.GetId(target)} by user {CurrentUser?.UserId.ToString()}", false);
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    Item = MapDisplayGroup(target)
                });
            },
            typeof(ApiPosServer),
            false,
            null,
            (ex) =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "Update failed."
                });
            });
        }

        public System.IO.Stream DeleteDisplayGroup(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current,
                ApiGroups.POS, ApiEndpoints.DeleteDisplayGroup);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk())
            {
                return WriteJsonResponse<EntityResult_Api<DisplayGroup_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "You do not have permission to delete display groups."
                });
            }
            // The empty Guid is rejected before any lookup is attempted.
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "A valid display group id is required."
                });
            }
            return new DbScope(null, false).RunBodyTransaction<System.IO.Stream>((dbScope) =>
            {
                var target = DisplayGroups.Get(dbScope, request.Id);
                if (target == null)
                {
                    // Deleting an id that no longer exists returns an empty, non-error result, so
                    // repeating a delete succeeds.
                    return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>());
                }
                // Delete's result is checked, so a refusal from the entity layer comes back as an
                // error message rather than an exception.
                var rr = target.Delete(dbScope);
                if (rr.IsNotOk())
                {
                    OnApiLog($"Out: {rrApiAuth.GetText()}: delete display group {EntityHelper.GetId(target)} FAILED ({rr.GetResult()}): {rr.GetMessage()}", false);
                    return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                    {
                        IsError = true,
                        Message = rr.GetMessage() ?? "Delete failed."
                    });
                }
                OnApiLog($"Out: {rrApiAuth.GetText()}: deleted display group {EntityHelper.GetId(target)} by user {CurrentUser?.UserId.ToString()}", false);
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>());
            },
            typeof(ApiPosServer),
            false,
            null,
            (ex) =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "Delete failed."
                });
            });
        }

        /// <summary>
        /// Update display weights from a user-supplied order (drag-and-drop).
        /// Weights at the existing set are redistributed based on position.
        /// </summary>
        public System.IO.Stream ReorderDisplayGroups(DisplayGroupReorderRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current,
                ApiGroups.POS, ApiEndpoints.ReorderDisplayGroups);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk())
            {
                return WriteJsonResponse<EntityResult_Api<DisplayGroup_Api>>(null);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "You do not have permission to reorder display groups."
                });
            }
            // The null-conditional check covers both a missing request and a missing id list, and
            // an empty list is rejected along with them.
            if (request?.displaygroup_ids == null || request.displaygroup_ids.Count == 0)
            {
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "No display groups to reorder."
                });
            }
            return new DbScope(null, false).RunBodyTransaction<System.IO.Stream>((dbScope) =>
            {
                var loaded = new List<DisplayGroups>();
                // Ids are resolved in request order, and empty or unknown ids are silently
                // skipped. The position in loaded is therefore the requested display position
                // among the groups that were found.
                foreach (var id in request.displaygroup_ids)
                {
                    if (id == Guid.Empty) continue;
                    var dg = DisplayGroups.Get(dbScope, id);
                    if (dg != null) loaded.Add(dg);
                }
                // When none of the ids resolve, the call reports success without changing
                // anything.
                if (loaded.Count == 0)
                {
                    return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>());
                }
                // Keep the same weight slots, reassigned by position.
                var weights = loaded.Select(e => e.displayweight).OrderBy(w => w).ToList();
                // Reusing slots only works when they are distinct. With weights [5, 5, 7], two
                // groups would keep tied weights, so the code instead assigns 0, 1, 2 by position.
                var hasDuplicateWeights = weights.Distinct().Count() != weights.Count;
                for (var i = 0; i < loaded.Count; i++)
                {
                    var newWeight = hasDuplicateWeights ? i : weights[i];
                    // Only groups whose weight actually changes are written, which avoids needless
                    // updates when the order is unchanged.
                    if (loaded[i].displayweight != newWeight)
                    {
                        loaded[i].displayweight = newWeight;
                        var rr = loaded[i].Update(dbScope);
                        // The loop stops at the first failed update and returns its message.
                        // Groups later in the list are not visited.
                        if (rr.IsNotOk())
                        {
                            OnApiLog($"Out: {rrApiAuth.GetText()}: reorder display group {EntityHelper.GetId(loaded[i])} FAILED ({rr.GetResult()}): {rr.GetMessage()}", false);
                            return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                            {
                                IsError = true,
                                Message = rr.GetMessage() ?? "Reorder failed."
                            });
                        }
                    }
                }
                OnApiLog($"Out: {rrApiAuth.GetText()}: reordered {loaded.Count} display groups by user {CurrentUser?.UserId.ToString()}", false);
                // A successful reorder returns an empty result with no item, since several groups
                // may have changed.
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>());
            },
            typeof(ApiPosServer),
            false,
            null,
            (ex) =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<DisplayGroup_Api>()
                {
                    IsError = true,
                    Message = "Reorder failed."
                });
            });
        }

        /// <summary>
        /// Builds the API form of a tax. It is marked as the default only when a default tax is
        /// configured and its id equals this tax's id, so the flag is false when
        /// AppSetts.DefaultTax is null.
        /// </summary>
        private static Tax_Api MapTax(Taxes t)
        {
            return new Tax_Api()
            {
                tax_id = EntityHelper.GetId(t),
                tax_rate = t.rate,
                tax_name = t.name,
                tax_descr = t.descr,
                tax_is_default = AppSetts.DefaultTax != null
                    && EntityHelper.GetId(t) == EntityHelper.GetId(AppSetts.DefaultTax)
            };
        }

    }
}
