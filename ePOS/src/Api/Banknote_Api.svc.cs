/*
 * Serves the list, create, update and delete endpoints for banknote and coin denomination records,
 * as one part of the partial ApiPosServer class. Every endpoint first authenticates with
 * CheckUser, logs the call and returns a null JSON payload if that check fails. The three write
 * endpoints then require write level and a usable request before any database work starts.
 * Database work runs inside DbScope.RunBodyTransaction, whose exception delegate logs the error
 * and returns an error result. MapBanknote turns entities into the API shape, both for list pages
 * and for the item returned by create and update.
 */
using Devices;
using Equin.ApplicationFramework;
using JalsaLix.ApiContracts;
using Krypton.Toolkit;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using static Krypton.Toolkit.KryptonForm;
using System.Drawing.Printing;
using System.Windows.Forms;
using static NHibernate.Criterion.MatchMode;
using System.Text.Json;
using DataDb.Api;
using ReportDb;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using DataDb;
using ePOS.Api;
using Newtonsoft.Json.Linq;
using Microsoft.ServiceBus;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        // ---------------------------------------------------------------------
        // Mapping
        // ---------------------------------------------------------------------

        static Banknote_Api MapBanknote(Banknotes b)
        {
            // Serves as the map delegate for RunList and as the item builder for create and
            // update, so a field added to Banknote_Api must be set here to appear in every
            // response. The id comes from GetId() because the entity exposes no plain id field
            // here.
            return new Banknote_Api
            {
                banknote_id = b.GetId(),
                banknote_name = b.name,
                banknote_rate = b.rate,
                banknote_is_coin = b.iscoin,
                banknote_is_active = b.isactive,
            };
        }

        // =================================================================
        // List
        // =================================================================

        public Stream GetBanknotes(EntityListRequest_Api request)
        {
            ApiGroups apiGroup = ApiGroups.POS;
            ApiEndpoints endpoint = ApiEndpoints.GetBanknotes;

            // The auth result is kept for the whole call because its text prefixes every later log
            // line, including the one in the exception handler.
            var rrApiAuth = CheckUser(OperationContext.Current, apiGroup, endpoint);

            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            // A failed auth check returns a null paged result instead of an error object, so
            // callers see no data and no message.
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<PagedResult_Api<Banknote_Api>>(null);

            // A null body is treated as a default list request, so whatever defaults
            // EntityListRequest_Api carries for paging, search and sorting apply.
            var req = request ?? new EntityListRequest_Api();
            // Client sort keys are public field names and are matched case-insensitively, then
            // translated to entity property names. For example, SortBy "Banknote_Name" resolves to
            // "name", and an absent SortBy falls back to "rate".
            string sort = EntityListHelper.ResolveSort(
                req.SortBy,
                defaultSort: "rate",
                map: new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    ["banknote_name"] = "name",
                    ["banknote_rate"] = "rate",
                });

            var dbs = new DbScope(null, false);

            // The list is read-only and runs under ReadUncommitted, so it can include rows that
            // other transactions have not yet committed.
            return dbs.RunBodyTransaction<Stream>(
                dbScope =>
                {
                    // RunList applies the filter, sort and paging and converts each row through
                    // MapBanknote. maxPageSize 1000 is passed as the upper bound for the requested
                    // page size.
                    var paged = EntityListHelper.RunList<Banknotes, Banknote_Api>(
                        dbScope,
                        filter: q =>
                        {
                            // Inactive denominations are hidden unless the client asks for them.
                            if (!req.IncludeInactive) q.Where(x => x.isactive);
                            // A blank or whitespace-only search adds no filter. Any other text
                            // matches as a substring of the name (MatchMode.Anywhere), so "10"
                            // matches both "10" and "100".
                            if (!string.IsNullOrWhiteSpace(req.Search))
                                q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere);
                        },
                        sort: sort,
                        sortDesc: req.SortDesc,
                        pageIndex: req.PageIndex,
                        pageSize: req.PageSize,
                        maxPageSize: 1000,
                        map: MapBanknote);

                    // Logs the number of items on this page against the total count across all
                    // pages that match the filter.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: banknotes={paged.Items.Count}/{paged.TotalCount}");

                    return WriteJsonResponse(paged);
                },
                typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
                ex =>
                {
                    // Any exception in the body is logged here and answered with the same null
                    // payload as an auth failure.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<PagedResult_Api<Banknote_Api>>(null);
                });
        }

        // =================================================================
        // Create
        // =================================================================

        public Stream CreateBanknote(Banknote_Api request)
        {
            ApiGroups apiGroup = ApiGroups.POS;
            ApiEndpoints endpoint = ApiEndpoints.CreateBanknote;

            var rrApiAuth = CheckUser(OperationContext.Current, apiGroup, endpoint);

            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<Banknote_Api>>(null);

            // The write-level check comes after authentication, so an unauthenticated caller gets
            // the null payload and never this message.
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to create denominations."
                });

            // The null check happens before a DbScope is created, so a missing body costs no
            // transaction.
            if (request == null)
                return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                {
                    IsError = true,
                    Message = "Request is required."
                });

            var dbs = new DbScope(null, false);

            return dbs.RunBodyTransaction<Stream>(
                dbScope =>
                {
                    // The new entity takes only the four editable fields from the request. Any
                    // banknote_id the client sent is ignored, and the id reported back comes from
                    // the saved entity.
                    var entity = new Banknotes
                    {
                        name = request.banknote_name,
                        rate = request.banknote_rate,
                        iscoin = request.banknote_is_coin,
                        isactive = request.banknote_is_active,
                    };

                    var rr = entity.Save(dbScope);
                    // A failed save returns the database layer's message when there is one, and
                    // otherwise a generic text.
                    if (DbRRHelper.IsNotOk(rr))
                        return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                        {
                            IsError = true,
                            Message = DbRRHelper.GetMessage(rr) ?? "Create failed."
                        });

                    // CurrentUser is read with ?. so that a missing user still produces a log
                    // line.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created banknote {entity.GetId()} by user {CurrentUser?.UserId}");

                    return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                    {
                        Item = MapBanknote(entity)
                    });
                },
                typeof(ApiPosServer), false, null,
                ex =>
                {
                    // An exception while saving is logged, and the client gets a generic error
                    // with no exception detail.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                    {
                        IsError = true,
                        Message = "Create failed."
                    });
                });
        }

        // =================================================================
        // Update
        // =================================================================

        public Stream UpdateBanknote(Banknote_Api request)
        {
            ApiGroups apiGroup = ApiGroups.POS;
            ApiEndpoints endpoint = ApiEndpoints.UpdateBanknote;

            var rrApiAuth = CheckUser(OperationContext.Current, apiGroup, endpoint);

            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<Banknote_Api>>(null);

            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to edit denominations."
                });

            // An empty Guid cannot name an existing row, so it is rejected here before any
            // database access.
            if (request == null || request.banknote_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                {
                    IsError = true,
                    Message = "A valid denomination id is required."
                });

            var dbs = new DbScope(null, false);

            return dbs.RunBodyTransaction<Stream>(
                dbScope =>
                {
                    // Unlike delete, a missing row on update is reported as an error.
                    var entity = BaseEntity<Banknotes>.Get(dbScope, request.banknote_id);
                    if (entity == null)
                        return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                        {
                            IsError = true,
                            Message = "Denomination not found."
                        });

                    // All four fields are copied unconditionally, so the client must send the full
                    // record. Any field left out is overwritten with whatever value the request
                    // object holds for it.
                    entity.name = request.banknote_name;
                    entity.rate = request.banknote_rate;
                    entity.iscoin = request.banknote_is_coin;
                    entity.isactive = request.banknote_is_active;

                    // Update persists the changed entity in the same transaction scope it was
                    // loaded in.
                    var rr = entity.Update(dbScope);
                    if (DbRRHelper.IsNotOk(rr))
                        return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                        {
                            IsError = true,
                            Message = DbRRHelper.GetMessage(rr) ?? "Update failed."
                        });

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated banknote {entity.GetId()} by user {CurrentUser?.UserId}");

                    return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                    {
                        Item = MapBanknote(entity)
                    });
                },
                typeof(ApiPosServer), false, null,
                ex =>
                {
                    // An exception while updating is logged, and the client gets a generic error
                    // with no exception detail.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                    {
                        IsError = true,
                        Message = "Update failed."
                    });
                });
        }

        // =================================================================
        // Delete
        // =================================================================

        public Stream DeleteBanknote(EntityDeleteRequest_Api request)
        {
            ApiGroups apiGroup = ApiGroups.POS;
            ApiEndpoints endpoint = ApiEndpoints.DeleteBanknote;

            var rrApiAuth = CheckUser(OperationContext.Current, apiGroup, endpoint);

            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<Banknote_Api>>(null);

            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to delete denominations."
                });

            // Delete takes its id from EntityDeleteRequest_Api.Id, not from a Banknote_Api body.
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                {
                    IsError = true,
                    Message = "A valid denomination id is required."
                });

            var dbs = new DbScope(null, false);

            return dbs.RunBodyTransaction<Stream>(
                dbScope =>
                {
                    var entity = BaseEntity<Banknotes>.Get(dbScope, request.Id);
                    // A missing row counts as success and returns an empty result, so repeating a
                    // delete does not produce an error.
                    if (entity == null)
                        return WriteJsonResponse(new EntityResult_Api<Banknote_Api>());

                    // The false argument is passed straight to the entity's Delete method.
                    var rr = entity.Delete(dbScope, false);
                    if (DbRRHelper.IsNotOk(rr))
                        return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                        {
                            IsError = true,
                            Message = DbRRHelper.GetMessage(rr) ?? "Delete failed."
                        });

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted banknote {entity.GetId()} by user {CurrentUser?.UserId}");

                    // A successful delete returns a result with no Item and IsError unset.
                    return WriteJsonResponse(new EntityResult_Api<Banknote_Api>());
                },
                typeof(ApiPosServer), false, null,
                ex =>
                {
                    // An exception while deleting is logged, and the client gets a generic error.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<Banknote_Api>
                    {
                        IsError = true,
                        Message = "Delete failed."
                    });
                });
        }
    }
}
