/*
 * Handles the write endpoints for groups, departments and security profiles, and a paged listing
 * of security profiles, as part of the partial ApiPosServer API class. Every endpoint first
 * authenticates through CheckUser and logs an "In" line. The write endpoints then check write
 * permission and validate the request before touching the database. All database work runs in a
 * DbScope transaction. Its body callback builds the JSON response stream, and its exception
 * callback logs and returns a generic failure. MapDepartment and MapSecProfile turn saved entities
 * into contract objects, and the user from CurrentUser is written into the success log lines.
 */
using Azure;
using DataDb.Api;
using DataDb;
using JalsaLix.ApiContracts;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Metadata;
using NHibernate.Transaction;
using ReportDb;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using Devices;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq.Expressions;

using System.Runtime.Serialization.Json;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using JalsaLix.ApiContracts;
using StandardUtilities;
using Newtonsoft.Json.Linq;
using System.Runtime.Remoting.Contexts;
using System.Windows.Forms;
using Krypton.Toolkit;
using System.Runtime.CompilerServices;

using System.Net.Http;
using GUIs;
using ePOS.Api;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1    // On this Class there are partial classes : Api_*
    {
        #region Groups

        /// <summary>
        /// Deletes a group by id, but only when it holds no items. If the group is not found, the
        /// response is an empty result with no error message, so deleting the same id twice does
        /// not report a failure.
        /// </summary>
        public System.IO.Stream DeleteGroup(JalsaLix.ApiContracts.EntityDeleteRequest_Api request)
        {
            // The authentication result is kept for the whole call because its text prefixes every
            // log line, which ties each "Out" entry to its "In" entry.
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteGroup);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            // A failed authentication writes a null payload, so the caller gets no result object
            // or message. The "In" log line above still records the rejected call.
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Group_Api>>(null);

            // The permission check runs before request validation, so a caller without write level
            // gets the permission message whatever the request contains.
            if (!RequireWriteLevel())
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Group_Api> { IsError = true, Message = "You do not have permission to delete groups." });
            // A Guid.Empty id is rejected here, so a default id never reaches the lookup inside
            // the transaction.
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Group_Api> { IsError = true, Message = "A valid group id is required." });

            // In this position GetSecProfiles passes an explicit isolation level, so null here
            // leaves the transaction at its default. The final lambda runs instead of the body's
            // result when an exception escapes.
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var ent = Groups.Get(dbScope, request.Id);
                if (ent == null)
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Group_Api>());
                // The item check comes before Delete, so a group that still has items is never
                // removed and the caller is asked to reassign or remove those items first.
                if (!Groups.IsEmpty(dbScope, ent))
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Group_Api> { IsError = true, Message = "This group still has items. Reassign or remove them first." });
                // When the delete result is not ok, the database message goes back to the caller,
                // with "Delete failed." used only if that message is null.
                var rr = ent.Delete(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: delete group {EntityHelper.GetId(ent)} FAILED ({DbRRHelper.GetResult(rr)}): {DbRRHelper.GetMessage(rr)}");
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Group_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Delete failed." });
                }
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted group {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Group_Api>());
            }, typeof(ApiPosServer), false, null, ex =>
            {
                // The full exception goes to the log only. The caller receives a fixed message
                // without exception details.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Group_Api> { IsError = true, Message = "Delete failed." });
            });
        }

        #endregion

        #region Departments

        /// <summary>
        /// Copies the four department fields into the contract. The id is read through
        /// EntityHelper.GetId, so after a Save it carries the id the entity received.
        /// </summary>
        private static JalsaLix.ApiContracts.Department_Api MapDepartment(StandardDataDb.Entities.Departments d)
        {
            return new JalsaLix.ApiContracts.Department_Api
            {
                department_id = EntityHelper.GetId(d),
                department_name = d.name,
                department_is_active = d.isactive,
                department_display_weight = d.displayweight,
            };
        }

        /// <summary>
        /// Creates a department from the request. The request is only checked for null, and its
        /// name, active flag and display weight are stored as given.
        /// </summary>
        public System.IO.Stream CreateDepartment(JalsaLix.ApiContracts.Department_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateDepartment);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api>>(null);

            if (!RequireWriteLevel())
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "You do not have permission to create departments." });
            if (request == null)
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "Request is required." });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // No id is set here; the id the entity gets on Save is read back in MapDepartment
                // for the response.
                var ent = new StandardDataDb.Entities.Departments
                {
                    name = request.department_name,
                    isactive = request.department_is_active,
                    displayweight = request.department_display_weight,
                };
                var rr = ent.Save(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: create department FAILED ({DbRRHelper.GetResult(rr)}): {DbRRHelper.GetMessage(rr)}");
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Create failed." });
                }
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created department {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                // The returned Item is mapped from the saved entity rather than echoed from the
                // request, so it includes the new id.
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { Item = MapDepartment(ent) });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "Create failed." });
            });
        }

        /// <summary>
        /// Updates an existing department. Unlike the delete endpoints, a missing department is
        /// reported as an error, because there is nothing to update.
        /// </summary>
        public System.IO.Stream UpdateDepartment(JalsaLix.ApiContracts.Department_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateDepartment);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api>>(null);

            if (!RequireWriteLevel())
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "You do not have permission to edit departments." });
            if (request == null || request.department_id == Guid.Empty)
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "A valid department id is required." });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var ent = StandardDataDb.Entities.Departments.Get(dbScope, request.department_id);
                if (ent == null)
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "Department not found." });
                // All three editable fields are overwritten from the request. A request that
                // carries only some fields replaces the others with whatever values it holds.
                ent.name = request.department_name;
                ent.isactive = request.department_is_active;
                ent.displayweight = request.department_display_weight;
                // Update is used here, not Save, because the entity was loaded from the database
                // and already has an id.
                var rr = ent.Update(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: update department {EntityHelper.GetId(ent)} FAILED ({DbRRHelper.GetResult(rr)}): {DbRRHelper.GetMessage(rr)}");
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Update failed." });
                }
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated department {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { Item = MapDepartment(ent) });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "Update failed." });
            });
        }

        /// <summary>
        /// Follows the same steps as DeleteGroup: an unknown id gives an empty non-error result,
        /// and a department that still has items is refused.
        /// </summary>
        public System.IO.Stream DeleteDepartment(JalsaLix.ApiContracts.EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteDepartment);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api>>(null);

            if (!RequireWriteLevel())
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "You do not have permission to delete departments." });
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "A valid department id is required." });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var ent = StandardDataDb.Entities.Departments.Get(dbScope, request.Id);
                if (ent == null)
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api>());
                // Departments.IsEmpty guards the delete in the same way Groups.IsEmpty does for
                // groups, so items are never left pointing at a removed department.
                if (!StandardDataDb.Entities.Departments.IsEmpty(dbScope, ent))
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "This department still has items. Reassign or remove them first." });
                var rr = ent.Delete(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: delete department {EntityHelper.GetId(ent)} FAILED ({DbRRHelper.GetResult(rr)}): {DbRRHelper.GetMessage(rr)}");
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Delete failed." });
                }
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted department {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api>());
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.Department_Api> { IsError = true, Message = "Delete failed." });
            });
        }

        #endregion

        #region Security profiles

        /// <summary>
        /// Copies id, name, display weight and description into the contract object used by both
        /// the list and create responses.
        /// </summary>
        private static JalsaLix.ApiContracts.SecProfile_Api MapSecProfile(StandardDataDb.Entities.SecProfiles s)
        {
            return new JalsaLix.ApiContracts.SecProfile_Api
            {
                secprofile_id = EntityHelper.GetId(s),
                secprofile_name = s.name,
                secprofile_display_weight = s.displayweight,
                secprofile_descr = s.descr,
            };
        }

        /// <summary>
        /// Returns one page of security profiles. It is read-only, so it has no write-level check
        /// and does no field validation beyond the optional search text.
        /// </summary>
        public System.IO.Stream GetSecProfiles(JalsaLix.ApiContracts.EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetSecProfiles);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<JalsaLix.ApiContracts.PagedResult_Api<JalsaLix.ApiContracts.SecProfile_Api>>(null);

            // A null request is replaced by a default request, so searching, sorting and paging
            // fall back to that type's default values instead of failing.
            var req = request ?? new JalsaLix.ApiContracts.EntityListRequest_Api();
            // The dictionary maps the client sort key to the entity property and matches keys
            // without regard to case. For example, a SortBy of "SECPROFILE_NAME" resolves to
            // "name". When no sort is given, "name" is the default.
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name", new System.Collections.Generic.Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "secprofile_name", "name" } });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // RunList applies the filter callback, the resolved sort and the paging values.
                // Page size is capped at 1000, so one call cannot pull an unbounded number of
                // rows.
                var result = EntityListHelper.RunList<StandardDataDb.Entities.SecProfiles, JalsaLix.ApiContracts.SecProfile_Api>(
                    dbScope,
                    q =>
                    {
                        // Blank or whitespace search text adds no restriction. Otherwise
                        // MatchMode.Anywhere wraps the term on both sides for a LIKE match, so
                        // "adm" matches a name containing "adm" at any position.
                        if (!string.IsNullOrWhiteSpace(req.Search))
                            q.WhereRestrictionOn(s => s.name).IsLike(req.Search, MatchMode.Anywhere);
                    },
                    sort, req.SortDesc, req.PageIndex, req.PageSize,
                    maxPageSize: 1000,
                    map: MapSecProfile);
                // Logs the number of items on this page against the total matching count. For
                // example, "5/42" means page size 5 out of 42 matches.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: secprofiles={result.Items.Count}/{result.TotalCount}");
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted, ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                // On an exception the list endpoint writes a null payload, not a PagedResult with
                // an error flag, so clients must handle an empty response.
                return WriteJsonResponse<JalsaLix.ApiContracts.PagedResult_Api<JalsaLix.ApiContracts.SecProfile_Api>>(null);
            });
        }

        /// <summary>
        /// Copies only the editable fields. The id and any other entity state are left alone, so
        /// this fits both a new entity and one loaded for editing.
        /// </summary>
        private static void ApplySecProfileEditable(StandardDataDb.Entities.SecProfiles ent, JalsaLix.ApiContracts.SecProfile_Api req)
        {
            ent.name = req.secprofile_name;
            ent.descr = req.secprofile_descr;
            ent.displayweight = req.secprofile_display_weight;
        }

        /// <summary>
        /// Creates a security profile. Unlike CreateDepartment, it checks the name and display
        /// weight before opening a transaction.
        /// </summary>
        public System.IO.Stream CreateSecProfile(JalsaLix.ApiContracts.SecProfile_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateSecProfile);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.SecProfile_Api>>(null);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.SecProfile_Api> { IsError = true, Message = "You do not have permission to create security profiles." });
            // A null request and a blank name share one message, because both leave the profile
            // without a usable name.
            if (request == null || string.IsNullOrWhiteSpace(request.secprofile_name))
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.SecProfile_Api> { IsError = true, Message = "Name cannot be empty!" });
            // Display weight is reported to the caller as the level. The value -1 is rejected,
            // while 0 and above pass.
            if (request.secprofile_display_weight < 0)
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.SecProfile_Api> { IsError = true, Message = "Level cannot be negative!" });

            // The transaction body writes the new entity and returns its mapped form. Both the
            // database failure path and the exception path return an error result instead of
            // throwing.
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var ent = new StandardDataDb.Entities.SecProfiles();
                // The editable fields are applied before Save, so the persisted row holds the
                // validated name together with the description and weight.
                ApplySecProfileEditable(ent, request);
                var rr = ent.Save(dbScope);
                // A failed save returns the database message, or "Create failed." if there is
                // none, and writes no "Out" log line. The "In" line is the only log record for
                // that call.
                if (DbRRHelper.IsNotOk(rr))
                    return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.SecProfile_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Create failed." });
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created secprofile {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.SecProfile_Api> { Item = MapSecProfile(ent) });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                // Exceptions raised inside the body are logged with the authentication text. The
                // caller gets the same fixed message as other create failures.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new JalsaLix.ApiContracts.EntityResult_Api<JalsaLix.ApiContracts.SecProfile_Api> { IsError = true, Message = "Create failed." });
            });
        }

        #endregion
    }
}
