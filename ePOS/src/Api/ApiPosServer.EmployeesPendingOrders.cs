/*
 * Adds read endpoints to the POS API server: out-payment detail, an employee lookup list, the
 * caller's pending orders as a list and one at a time with its items, plus private helpers that
 * map, validate and resolve user records. Every public endpoint follows the same sequence:
 * CheckUser and a log line, an early WriteJsonResponse with null when the check fails, input
 * validation, then a DbScope transaction at ReadUncommitted whose body loads entities, maps them
 * to API objects and writes JSON. The exception body logs and returns the same null response. The
 * user helpers report failure as a false return with a message in an out parameter instead of
 * throwing.
 */
using DataDb.Api;
using Devices;
using JalsaLix.ApiContracts;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using RR = StandardUtilities.RR;
using RR_Item = StandardUtilities.RR;
using RR_TextError = StandardUtilities.RR;
#pragma warning disable 1591

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        #region API Out Payment

        /// <summary>
        /// Returns one out-payment by id, wrapped in EntityResult_Api so missing or invalid ids
        /// come back as IsError with a message rather than a null body.
        /// </summary>
        public System.IO.Stream GetOutPayment(EntityByIdRequest_Api request)
        {
            RR rr_api_auth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetOutPayment);
            OnApiLog("In: " + rr_api_auth.GetText(), false);
            if (RRHelper.IsNotOk(rr_api_auth))
            {
                return WriteJsonResponse<EntityResult_Api<OutPaymentDetail_Api>>(null);
            }

            // Second gate after authentication: when RequireDebugReadLevel returns false, the
            // client gets the same null response as a failed CheckUser.
            if (!RequireDebugReadLevel())
            {
                return WriteJsonResponse<EntityResult_Api<OutPaymentDetail_Api>>(null);
            }

            // Guid.Empty counts as no id, so the database is not queried for it.
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<OutPaymentDetail_Api>
                {
                    IsError = true,
                    Message = "A valid id is required.",
                });
            }

            // A null parent makes this a new root scope whose transaction is owned and finished by
            // RunBodyTransaction.
            DbScope dbScopeParent = null;
            var response = (new DbScope(dbScopeParent, false)).RunBodyTransaction<System.IO.Stream>((DbScope dbScope) =>
            {
                OutPayments ent = BaseEntity<OutPayments>.Get(dbScope, request.Id, "*");
                if (ent == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<OutPaymentDetail_Api>
                    {
                        IsError = true,
                        Message = "Not found.",
                    });
                }

                OutPaymentDetail_Api data = MapOutPaymentDetail(ent);
                // Logged only on success, after mapping, so the log line carries the id of the
                // entity actually returned.
                OnApiLog($"Out: {rr_api_auth.GetText()}: outpayment {EntityHelper.GetId(ent)}", false);
                return WriteJsonResponse(new EntityResult_Api<OutPaymentDetail_Api>
                {
                    Item = data,
                });
            },
            callerType: typeof(ePOS.Api.ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (exp) =>
            {
                // The exception text goes only to the server log; the caller receives a null
                // response identical to an authentication failure.
                OnApiLogEx($"In: {rr_api_auth.GetText()}: {exp}", typeof(ePOS.Api.ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<OutPaymentDetail_Api>>(null);
            });

            return response;
        }
                        
        #endregion

        #region API Employees

        /// <summary>
        /// The displayed name prefers reportname and falls back to name when IsNotNOE is false for
        /// reportname, e.g. reportname "" and name "X" gives employee_name "X".
        /// </summary>
        private static EmployeeLookup_Api MapEmployee(Users u)
        {
            return new EmployeeLookup_Api
            {
                employee_id = EntityHelper.GetId(u),
                employee_name = u.reportname.IsNotNOE() ? u.reportname : u.name,
            };
        }

        /// <summary>
        /// Paged employee list built from Users, filtered and sorted in the query before mapping
        /// each row with MapEmployee.
        /// </summary>
        public System.IO.Stream GetEmployees(EntityListRequest_Api request)
        {
            RR rr_api_auth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetEmployees);
            OnApiLog("In: " + rr_api_auth.GetText(), false);
            if (RRHelper.IsNotOk(rr_api_auth))
            {
                return WriteJsonResponse<PagedResult_Api<EmployeeLookup_Api>>(null);
            }

            // A null request is replaced with a default-constructed one, so the property reads
            // below and inside the query lambda never hit null.
            var req = request ?? new EntityListRequest_Api();
            // Translates the client-facing sort key to a column, defaulting to "name"; the map is
            // case-insensitive, so "Employee_Name" also resolves to "name".
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "employee_name", "name" },
            });

            DbScope dbScopeParent = null;
            var response = (new DbScope(dbScopeParent, false)).RunBodyTransaction<System.IO.Stream>((DbScope dbScope) =>
            {
                var result = EntityListHelper.RunList<Users, EmployeeLookup_Api>(dbScope,
                    q =>
                    {
                        if (!req.IncludeInactive)
                        {
                            // Inactive users are filtered out unless the request explicitly asks
                            // for them.
                            q.Where(u => u.isactive == true);
                        }
                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            // The search matches anywhere inside name only, so a row may be found
                            // by name while employee_name shows its reportname.
                            q.WhereRestrictionOn(u => u.name).IsLike(req.Search, MatchMode.Anywhere);
                        }
                    },
                    sort, req.SortDesc, req.PageIndex, req.PageSize, 1000, MapEmployee);

                // Logs the page size against the total match count, e.g. "employees=20/57".
                OnApiLog($"Out: {rr_api_auth.GetText()}: employees={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse(result);
            },
            callerType: typeof(ePOS.Api.ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (exp) =>
            {
                OnApiLogEx($"In: {rr_api_auth.GetText()}: {exp}", typeof(ePOS.Api.ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<EmployeeLookup_Api>>(null);
            });

            return response;
        }

        #endregion

        #region API Pending Orders

        /// <summary>
        /// Maps a receipt to the order DTO; callerUserId only drives order_is_mine, which is true
        /// when the receipt's clockin user is the caller and false for pool orders.
        /// </summary>
        private static PendingOrder_Api MapPendingOrder(Receipts r, Guid callerUserId)
        {
            return new PendingOrder_Api
            {
                order_id = EntityHelper.GetId(r),
                order_number = r.Number,
                order_status = r.status,
                order_status_name = r.StatusDisplay,
                order_origin_name = r.OrginTypeDisplay,
                order_created = (ulong)r.created.UtcToUnixTime(),
                order_promised = r.promised.HasValue ? (ulong)r.promised.Value.UtcToUnixTime() : (ulong?)null,
                order_desk = r.DeskAndSeatName,
                order_guests = r.guestsqty,
                order_total_due = r.total_due_brutto,
                order_user_name = r.ClockinUserName,
                order_is_mine = r.ClockinUserId == callerUserId,
                order_descr = r.descr,
            };
        }

        /// <summary>
        /// Lists open orders belonging to the caller and, optionally, the shared orders user
        /// configured in AppSetts.
        /// </summary>
        public System.IO.Stream GetPendingOrders(PendingOrderListRequest_Api request)
        {
            RR rr_api_auth = CheckUser(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.GetPendingOrders);
            OnApiLog("In: " + rr_api_auth.GetText(), false);
            if (RRHelper.IsNotOk(rr_api_auth))
            {
                return WriteJsonResponse<PagedResult_Api<PendingOrder_Api>>(null);
            }

            var req = request ?? new PendingOrderListRequest_Api();
            var sort = EntityListHelper.ResolveSort(req.SortBy, "created", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "order_created", "created" },
                { "order_number", "nr" },
                { "order_total_due", "total_due_brutto" },
            });
            // The client's SortDesc is honoured only when SortBy is set; with no SortBy the list
            // is newest first, e.g. SortBy null and SortDesc false still sorts descending by
            // created.
            var sortDesc = req.SortBy.IsNotNOE() ? req.SortDesc : true;

            // Read outside the transaction and captured by both the query filter and the mapper.
            Guid me = CurrentUser.UserId;
            // Guid.Empty here means no shared orders user is configured.
            Guid availableUserId = AppSetts.OOApi_Orders_User.IsInit() ? AppSetts.OOApi_Orders_User.GetId() : Guid.Empty;
            // The pool is added only when requested, configured and different from the caller;
            // when the caller is the pool user the single-user filter already returns the same
            // rows.
            bool includeAvailable = req.IncludeAvailable && availableUserId != Guid.Empty && availableUserId != me;

            DbScope dbScopeParent = null;
            var response = (new DbScope(dbScopeParent, false)).RunBodyTransaction<System.IO.Stream>((DbScope dbScope) =>
            {
                var result = EntityListHelper.RunList<Receipts, PendingOrder_Api>(dbScope,
                    q =>
                    {
                        // Only receipts with status 0 are listed.
                        q.Where(r => r.status == 0);
                        // QueryOver needs a local alias variable for JoinAlias; it stays null and
                        // is used only inside expressions. JoinAlias is an inner join by default,
                        // so receipts without a clockin never appear.
                        Clockins clk = null;
                        q.JoinAlias(r => r.clockin, () => clk);
                        if (includeAvailable)
                        {
                            q.Where(() => clk.user.id == me || clk.user.id == availableUserId);
                        }
                        else
                        {
                            q.Where(() => clk.user.id == me);
                        }
                    },
                    sort, sortDesc, req.PageIndex, req.PageSize, 200,
                    (Receipts r) => { return MapPendingOrder(r, me); });

                OnApiLog($"Out: {rr_api_auth.GetText()}: pending orders={result.Items.Count}/{result.TotalCount} (user {me})", false);
                return WriteJsonResponse(result);
            },
            callerType: typeof(ePOS.Api.ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (exp) =>
            {
                OnApiLogEx($"In: {rr_api_auth.GetText()}: {exp}", typeof(ePOS.Api.ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<PendingOrder_Api>>(null);
            });

            return response;
        }

        /// <summary>
        /// Returns one order with its items, applying the same ownership rule as the list.
        /// </summary>
        public System.IO.Stream GetPendingOrder(EntityByIdRequest_Api request)
        {
            RR rr_api_auth = CheckUser(OperationContext.Current, ApiGroups.OnlineOrder, ApiEndpoints.GetPendingOrder);
            OnApiLog("In: " + rr_api_auth.GetText(), false);
            if (RRHelper.IsNotOk(rr_api_auth))
            {
                return WriteJsonResponse<EntityResult_Api<PendingOrder_Api>>(null);
            }

            // Rejected before any access check or query, with a message distinct from not found.
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<PendingOrder_Api>
                {
                    IsError = true,
                    Message = "A valid order id is required.",
                });
            }

            Guid me = CurrentUser.UserId;
            Guid availableUserId = AppSetts.OOApi_Orders_User.IsInit() ? AppSetts.OOApi_Orders_User.GetId() : Guid.Empty;

            DbScope dbScopeParent = null;
            var response = (new DbScope(dbScopeParent, false)).RunBodyTransaction<System.IO.Stream>((DbScope dbScope) =>
            {
                Receipts ent = Receipts.Get(dbScope, request.Id, "ritems", "clockin");
                if (ent == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<PendingOrder_Api>
                    {
                        IsError = true,
                        Message = "Order not found.",
                    });
                }

                // callers may read their own orders plus the shared "available" pool - never another user's
                Guid owner = ent.ClockinUserId;
                // Example: owner is the pool user but no pool is configured, so availableUserId is
                // Guid.Empty and the request is refused unless owner equals me. Unlike the list,
                // status is not checked here.
                if (owner != me && (availableUserId == Guid.Empty || owner != availableUserId))
                {
                    return WriteJsonResponse(new EntityResult_Api<PendingOrder_Api>
                    {
                        IsError = true,
                        Message = "This order is assigned to another user.",
                    });
                }

                PendingOrder_Api data = MapPendingOrder(ent, me);
                // A null item collection becomes empty, so order_items is always a list. Items
                // with status 17 are dropped, status 16 items are kept but flagged voided, type 1
                // items are flagged as modifiers, and the rest are ordered by created.
                data.order_items = (ent.ritems ?? Enumerable.Empty<RItems>())
                    .Where(i => i.status != 17)
                    .OrderBy(i => i.created)
                    .Select(i => new PendingOrderItem_Api
                    {
                        item_name = i.articlename,
                        item_qty = i.total_qty,
                        item_price = i.one_brutto,
                        item_total = i.total_brutto,
                        item_is_modifier = i.type == 1,
                        item_is_voided = i.status == 16,
                        item_descr = i.descr,
                    }).ToList();

                // The logged item count is after the status filter, not the raw collection size.
                OnApiLog($"Out: {rr_api_auth.GetText()}: order {EntityHelper.GetId(ent)} items={data.order_items.Count}", false);
                return WriteJsonResponse(new EntityResult_Api<PendingOrder_Api>
                {
                    Item = data,
                });
            },
            callerType: typeof(ePOS.Api.ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (exp) =>
            {
                OnApiLogEx($"In: {rr_api_auth.GetText()}: {exp}", typeof(ePOS.Api.ApiPosServer));
                return WriteJsonResponse<EntityResult_Api<PendingOrder_Api>>(null);
            });

            return response;
        }

        #endregion

        #region API Users

        /// <summary>
        /// Exposes user fields without the stored secrets: only whether pass and api_password are
        /// non-empty is reported. A null secprofile_in gives Guid.Empty and a null name.
        /// </summary>
        private static User_Api MapUser(Users u)
        {
            return new User_Api
            {
                user_id = EntityHelper.GetId(u),
                user_name = u.name,
                user_report_name = u.reportname,
                user_nr = u.nr,
                user_is_active = u.isactive,
                user_display_weight = u.displayweight,
                user_secprofile_id = u.secprofile_in != null ? EntityHelper.GetId(u.secprofile_in) : Guid.Empty,
                user_secprofile_name = u.secprofile_in?.name,
                user_created = (ulong)u.created.UtcToUnixTime(),
                user_modified = (ulong)u.modified.UtcToUnixTime(),
                user_descr = u.descr,
                user_access_any_tab = u.isallowalltabs,
                user_access_any_table = u.isallowalldesks,
                user_all_tables = u.isalldesks,
                user_comm_rate = u.comm_rate,
                user_comm_prio = u.comm_prio,
                user_pin_enabled = u.ispass,
                user_has_pin = !string.IsNullOrEmpty(u.pass),
                user_isapi = u.isapi,
                user_api_username = u.api_username,
                user_has_api_password = !string.IsNullOrEmpty(u.api_password),
            };
        }

        /// <summary>
        /// Adds job and desk ids to MapUser's result; null collections yield empty lists, and
        /// entries failing IsInit are skipped.
        /// </summary>
        private static User_Api MapUserFull(Users u)
        {
            User_Api data = MapUser(u);
            data.user_job_ids = (u.userjobs ?? (IEnumerable<UserJobs>)new UserJobs[0])
                .Where(j => j.IsInit())
                .Select(j => EntityHelper.GetId(j))
                .ToList();
            data.user_desk_ids = (u.desks ?? (IEnumerable<Desks>)new Desks[0])
                .Where(d => d.IsInit())
                .Select(d => EntityHelper.GetId(d))
                .ToList();

            return data;
        }

        /// <summary>
        /// Writes description, PIN and API login settings from the request onto ent in place, in
        /// order. A false return can leave ent partly changed, since descr, ispass and possibly
        /// pass are already assigned.
        /// </summary>
        private static bool ApplyUserEditableSecrets(DbScope dbScope, Users ent, User_Api req, out string error)
        {
            error = null;
            ent.descr = req.user_descr;
            ent.ispass = req.user_pin_enabled;

            if (!string.IsNullOrEmpty(req.user_new_pin))
            {
                // A new PIN is stored as an MD5 hash with passtype reset to 0; when no new PIN is
                // given, enabling PIN login requires one already stored.
                ent.pass = HashHelper.MD5Hash(req.user_new_pin);
                ent.passtype = 0;
            }
            else if (req.user_pin_enabled && string.IsNullOrEmpty(ent.pass))
            {
                error = "Set a PIN to enable PIN login.";
                return false;
            }

            ent.isapi = req.user_isapi;
            // Trimmed before use, e.g. "  " becomes "", so api_username is set to null and the
            // isapi check below then fails with the username error.
            var api_username = req.user_api_username ?? "";
            api_username = api_username.Trim();
            // Turning isapi off clears api_username but leaves api_password untouched.
            ent.api_username = req.user_isapi && !string.IsNullOrEmpty(api_username) ? api_username : null;

            if (req.user_isapi)
            {
                if (string.IsNullOrEmpty(api_username))
                {
                    error = "API username is required.";
                    return false;
                }
                if (!string.IsNullOrEmpty(req.user_new_api_password))
                {
                    // A new API password is stored as a SHA-256 hash; without one, an existing
                    // hash must already be present.
                    ent.api_password = HashHelper.SHA256Hash(req.user_new_api_password);
                }
                else if (string.IsNullOrEmpty(ent.api_password))
                {
                    error = "Set an API password.";
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An empty new PIN always passes; otherwise uniqueness is checked by
        /// Users.IsPinUnique_Clean, with omitUserId passed so the edited user's own record can be
        /// left out.
        /// </summary>
        private static bool ValidateNewPinUnique(DbScope dbScope, string newPin, Guid omitUserId, out string error)
        {
            error = null;
            if (string.IsNullOrEmpty(newPin))
            {
                return true;
            }
            if (!Users.IsPinUnique_Clean(dbScope, newPin, omitUserId))
            {
                error = "PIN must be unique.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Guid.Empty is refused before any lookup; a non-empty id that loads nothing gives a
        /// separate not-found message.
        /// </summary>
        private static bool ResolveSecProfile(DbScope dbScope, User_Api request, out SecProfiles profile, out string error)
        {
            profile = null;
            error = null;
            if (request.user_secprofile_id == Guid.Empty)
            {
                error = "Please choose a security profile.";
                return false;
            }
            profile = BaseEntity<SecProfiles>.Get(dbScope, request.user_secprofile_id);
            if (profile == null)
            {
                error = "Selected security profile not found.";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null jobIds returns true with jobs null, unlike an empty list, which fails. Empty and
        /// unknown ids are skipped silently, e.g. [Guid.Empty, unknown id] resolves nothing and
        /// yields the error.
        /// </summary>
        private static bool ResolveUserJobs(DbScope dbScope, List<Guid> jobIds, out List<UserJobs> jobs, out string error)
        {
            jobs = null;
            error = null;
            if (jobIds == null)
            {
                return true;
            }
            var list = new List<UserJobs>();
            foreach (var id in jobIds)
            {
                if (id == Guid.Empty) continue;
                var job = BaseEntity<UserJobs>.Get(dbScope, id);
                if (job != null) list.Add(job);
            }
            if (list.Count == 0)
            {
                error = "Assign at least one job.";
                return false;
            }
            jobs = list;
            return true;
        }

        /// <summary>
        /// Null input returns null. Empty and unknown ids are skipped, and unlike jobs an empty
        /// result is returned as an empty list without error.
        /// </summary>
        private static List<Desks> ResolveUserDesks(DbScope dbScope, List<Guid> deskIds)
        {
            if (deskIds == null)
            {
                return null;
            }
            var list = new List<Desks>();
            foreach (var id in deskIds)
            {
                if (id == Guid.Empty) continue;
                var desk = BaseEntity<Desks>.Get(dbScope, id);
                if (desk != null) list.Add(desk);
            }
            return list;
        }

        #endregion
    }
}
