/*
 * Exposes the order-state and deletion-code endpoints of the POS API. Order states can be deleted
 * and reordered; deletion codes can be listed, created, updated and deleted. Every endpoint
 * follows the same path: it authenticates the caller through CheckUser and logs the result.
 * Mutating endpoints also require RequireWriteLevel and validate their input before any database
 * work. The work then runs in a lambda handed to DbScope.RunBodyTransaction, with an exceptionBody
 * lambda that logs the exception and supplies an error response. MapDeleteCode converts entities
 * to API objects and ApplyDeleteCodeEditable copies request fields onto entities, and the create,
 * update and list endpoints share them.
 */
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using JalsaLix.ApiContracts;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        /// <summary>
        /// Deletes one order state by id and returns a JSON stream holding an EntityResult_Api with
        /// no Item. Failures are reported through IsError and Message rather than by throwing.
        /// </summary>
        public Stream DeleteOrderState(EntityDeleteRequest_Api request)
        {
            // rrApiAuth is captured by both lambdas below, so its text also appears in the success
            // and exception log lines.
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteOrderState);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            // An unauthenticated caller gets a serialized null result, while a caller without
            // write level gets an error result.
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse(null as EntityResult_Api<OrderState_Api>);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api> { IsError = true, Message = "You do not have permission to delete order states." });

            // An empty Guid is rejected here, before a DbScope is created, so no database lookup
            // runs for it.
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api> { IsError = true, Message = "A valid order state id is required." });

            var executeReturn = new DbScope(null, false).RunBodyTransaction(
                dbScope =>
                {
                    var ent = OrderStates.Get(dbScope, request.Id);
                    // An id that is not found is answered like a success with an empty result, so
                    // repeating a delete does not report an error.
                    if (ent == null)
                        return WriteJsonResponse(new EntityResult_Api<OrderState_Api>());

                    var rrDelete = ent.Delete(dbScope);
                    // The entity's own failure message is returned when it has one, otherwise the
                    // generic "Delete failed." is used.
                    if (rrDelete.IsNotOk())
                        return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                        {
                            IsError = true,
                            Message = rrDelete.GetMessage() ?? "Delete failed."
                        });

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted orderstate {ent.GetId()} by user {CurrentUser?.UserId}");
                    return WriteJsonResponse(new EntityResult_Api<OrderState_Api>());
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    // The full exception is logged, but the caller only sees the fixed message,
                    // not the exception text.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                    {
                        IsError = true,
                        Message = "Delete failed."
                    });
                });

            return executeReturn;
        }

        /// <summary>
        /// Assigns display weights so that the order states appear in the order their ids are
        /// listed in the request. It reuses the existing weights where possible and writes only the
        /// rows whose weight actually changes.
        /// </summary>
        public Stream ReorderOrderStates(EntityReorderRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.ReorderOrderStates);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse(null as EntityResult_Api<OrderState_Api>);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api> { IsError = true, Message = "You do not have permission to reorder order states." });

            // A null request, a null ids list and an empty list are all rejected before touching
            // the database.
            if (request?.ids == null || request.ids.Count == 0)
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api> { IsError = true, Message = "No order states to reorder." });

            var executeReturn = new DbScope(null, false).RunBodyTransaction(
                dbScope =>
                {
                    var states = new List<OrderStates>();
                    foreach (var id in request.ids)
                    {
                        // Empty and unknown ids are skipped silently. Index i below therefore
                        // counts only the states that were found, not the positions in the
                        // request.
                        if (id == Guid.Empty) continue;
                        var ent = OrderStates.Get(dbScope, id);
                        if (ent != null) states.Add(ent);
                    }
                    // If none of the ids resolved, nothing is changed and an empty success result
                    // is returned.
                    if (states.Count == 0)
                        return WriteJsonResponse(new EntityResult_Api<OrderState_Api>());

                    // These are the current weights of the found states in ascending order,
                    // detached from the states they came from.
                    var weights = states.Select(e => e.displayweight).OrderBy(w => w).ToList();
                    // A repeated id contributes its weight twice, so it also makes hasDup true.
                    var hasDup = weights.Distinct().Count() != weights.Count;
                    for (var i = 0; i < states.Count; i++)
                    {
                        // Without duplicates, the i-th listed state takes the i-th smallest
                        // existing weight: ids [C,A,B] with weights A=10, B=20, C=30 become C=10,
                        // A=20, B=30. With duplicates such as A=5, B=5, C=7, weights are
                        // renumbered by position to 0, 1, 2.
                        var newW = hasDup ? i : weights[i];
                        // States whose weight already matches are not updated, so a request in the
                        // current order writes nothing.
                        if (states[i].displayweight != newW)
                        {
                            states[i].displayweight = newW;
                            var rr = states[i].Update(dbScope);
                            // The first failed update returns an error at once, and the states
                            // after it in the list are not processed.
                            if (rr.IsNotOk())
                                return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                                {
                                    IsError = true,
                                    Message = rr.GetMessage() ?? "Reorder failed."
                                });
                        }
                    }

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: reordered {states.Count} orderstates by user {CurrentUser?.UserId}");
                    return WriteJsonResponse(new EntityResult_Api<OrderState_Api>());
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                    {
                        IsError = true,
                        Message = "Reorder failed."
                    });
                });

            return executeReturn;
        }

        /// <summary>
        /// Flattens a DeleteCodes entity into its API shape, using the entity's GetId as the
        /// identifier. The list, create and update endpoints all build their response items with
        /// it.
        /// </summary>
        private static DeleteCode_Api MapDeleteCode(DeleteCodes d)
        {
            return new DeleteCode_Api
            {
                deletecode_id = d.GetId(),
                deletecode_name = d.name,
                deletecode_descr = d.descr,
                deletecode_is_active = d.isactive,
                deletecode_display_weight = d.displayweight,
                deletecode_consumed = d.isconsumed,
                deletecode_comment = d.iscomment,
                deletecode_print_comment = d.isprintcomment,
                deletecode_kitchen_print = d.iskitchenprint,
                deletecode_backcolor = d.backcolor
            };
        }

        /// <summary>
        /// Returns one page of deletion codes as a PagedResult_Api, filtered, sorted and paged by
        /// EntityListHelper.RunList. It needs only authentication, not write level.
        /// </summary>
        public Stream GetDeleteCodes(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetDeleteCodes);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse(null as PagedResult_Api<DeleteCode_Api>);

            // A null request is treated as a default request, so the defaults of
            // EntityListRequest_Api decide the filter, sort and page.
            var req = request ?? new EntityListRequest_Api();
            // Client sort names are mapped to entity property names without regard to case, with
            // displayweight as the default. The API also accepts both the deletecode_ field names
            // and the mapping's values.
            var sort = EntityListHelper.ResolveSort(req.SortBy, "displayweight", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "deletecode_name", "name" },
                { "deletecode_display_weight", "displayweight" }
            });

            // This read runs at ReadUncommitted isolation, so the listed rows may include changes
            // other transactions have not yet committed.
            var executeReturn = new DbScope(null, false).RunBodyTransaction(
                dbScope =>
                {
                    var paged = EntityListHelper.RunList(
                        dbScope,
                        (NHibernate.IQueryOver<DeleteCodes, DeleteCodes> q) =>
                        {
                            // Inactive codes are hidden unless the request asks for them.
                            if (!req.IncludeInactive)
                                q.Where(x => x.isactive == true);
                            // A non-blank Search matches anywhere in the name, as a LIKE with
                            // wildcards on both sides. Blank or whitespace-only text applies no
                            // name filter.
                            if (!string.IsNullOrWhiteSpace(req.Search))
                                q.WhereRestrictionOn(x => x.name).IsLike(req.Search, NHibernate.Criterion.MatchMode.Anywhere);
                        },
                        sort,
                        req.SortDesc,
                        req.PageIndex,
                        req.PageSize,
                        1000,
                        MapDeleteCode);
                    // The log records the number of items on this page against the total count
                    // across all pages.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deletecodes={paged.Items.Count}/{paged.TotalCount}");
                    return WriteJsonResponse(paged);
                },
                typeof(ApiPosServer),
                isolationLevel: System.Data.IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(null as PagedResult_Api<DeleteCode_Api>);
                });

            return executeReturn;
        }

        /// <summary>
        /// Overwrites every editable field from the request, so a field left out of the request is
        /// stored as its default value rather than kept. The id and displayweight are never touched
        /// here, and for delete codes they change only through the database layer.
        /// </summary>
        private static void ApplyDeleteCodeEditable(DeleteCodes ent, DeleteCode_Api req)
        {
            ent.name = req.deletecode_name;
            ent.descr = req.deletecode_descr;
            ent.isactive = req.deletecode_is_active;
            ent.isconsumed = req.deletecode_consumed;
            ent.iscomment = req.deletecode_comment;
            ent.isprintcomment = req.deletecode_print_comment;
            ent.iskitchenprint = req.deletecode_kitchen_print;
            ent.backcolor = req.deletecode_backcolor;
        }

        /// <summary>
        /// Creates a deletion code from the request and returns it as the Item of the result,
        /// mapped from the saved entity.
        /// </summary>
        public Stream CreateDeleteCode(DeleteCode_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateDeleteCode);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse(null as EntityResult_Api<DeleteCode_Api>);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api> { IsError = true, Message = "You do not have permission to create deletion codes." });

            if (request == null)
                return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api> { IsError = true, Message = "Request is required." });

            var executeReturn = new DbScope(null, false).RunBodyTransaction(
                dbScope =>
                {
                    // The entity is created inside the scope and filled from the request before
                    // Save. Any check on the values, such as a blank name, is left to Save.
                    var ent = new DeleteCodes(dbScope, true);
                    ApplyDeleteCodeEditable(ent, request);
                    var rrSave = ent.Save(dbScope);
                    if (rrSave.IsNotOk())
                        return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                        {
                            IsError = true,
                            Message = rrSave.GetMessage() ?? "Create failed."
                        });
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created deletecode {ent.GetId()} by user {CurrentUser?.UserId}");
                    // The item is mapped after Save, so the returned id is the one the new entity
                    // holds once saved.
                    return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api> { Item = MapDeleteCode(ent) });
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                    {
                        IsError = true,
                        Message = "Create failed."
                    });
                });

            return executeReturn;
        }

        /// <summary>
        /// Updates an existing deletion code in place and returns its new state. Unlike the delete
        /// endpoints, an unknown id is reported as an error.
        /// </summary>
        public Stream UpdateDeleteCode(DeleteCode_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateDeleteCode);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse(null as EntityResult_Api<DeleteCode_Api>);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api> { IsError = true, Message = "You do not have permission to edit deletion codes." });

            if (request == null || request.deletecode_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api> { IsError = true, Message = "A valid deletion code id is required." });

            var executeReturn = new DbScope(null, false).RunBodyTransaction(
                dbScope =>
                {
                    var ent = DeleteCodes.Get(dbScope, request.deletecode_id);
                    // A missing code is an explicit error here, whereas DeleteDeleteCode treats a
                    // missing code as success.
                    if (ent == null)
                        return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                        {
                            IsError = true,
                            Message = "Deletion code not found."
                        });
                    // All editable fields are replaced, not merged, so clients must send the
                    // complete record.
                    ApplyDeleteCodeEditable(ent, request);
                    var rrUpdate = ent.Update(dbScope);
                    if (rrUpdate.IsNotOk())
                        return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                        {
                            IsError = true,
                            Message = rrUpdate.GetMessage() ?? "Update failed."
                        });
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated deletecode {ent.GetId()} by user {CurrentUser?.UserId}");
                    return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api> { Item = MapDeleteCode(ent) });
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                    {
                        IsError = true,
                        Message = "Update failed."
                    });
                });

            return executeReturn;
        }

        /// <summary>
        /// Deletes a deletion code by id, following the same checks and result rules as
        /// DeleteOrderState.
        /// </summary>
        public Stream DeleteDeleteCode(EntityDeleteRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteDeleteCode);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse(null as EntityResult_Api<DeleteCode_Api>);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api> { IsError = true, Message = "You do not have permission to delete deletion codes." });

            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api> { IsError = true, Message = "A valid deletion code id is required." });

            var executeReturn = new DbScope(null, false).RunBodyTransaction(
                dbScope =>
                {
                    var ent = DeleteCodes.Get(dbScope, request.Id);
                    // Deleting a code that no longer exists returns an empty success result, not
                    // an error.
                    if (ent == null)
                        return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>());

                    var rrDelete = ent.Delete(dbScope);
                    if (rrDelete.IsNotOk())
                        return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                        {
                            IsError = true,
                            Message = rrDelete.GetMessage() ?? "Delete failed."
                        });

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted deletecode {ent.GetId()} by user {CurrentUser?.UserId}");
                    return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>());
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                    {
                        IsError = true,
                        Message = "Delete failed."
                    });
                });

            return executeReturn;
        }
    }
}
