/*
 * Serves several POS API endpoints: deleting API auth records, reading the saved Uber Eats service
 * hours, and listing, creating and updating order states. Each public endpoint follows the same
 * order. It calls CheckUser for the POS group and its own endpoint, logs the "In:" text, and
 * returns a null JSON payload if that check fails. Then come permission and request checks, which
 * answer with an error result before any transaction opens. The body runs inside a DbScope
 * transaction whose exception handler logs the exception and returns a generic error result.
 * Private mapping helpers turn stored entities or app settings into the API shapes that the
 * endpoints return.
 */
using System;
using System.Globalization;
using System.Buffers;
using Microsoft.VisualBasic;
using NHibernate;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows.Forms;
using Utilities;
using StandardUtilities;
using NHibernate.Criterion;
using static StandardDataDb.Api.ApiUberEats;
using StandardDataDb;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Security.Cryptography;
using System.Data.Odbc;
using StandardDataDb.Entities;
using StandardDataDb.Api;
using JalsaLix.ApiContracts;
using System.ServiceModel;
using System.ServiceModel.Channels;
using RR_TextError = StandardUtilities.RR;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        // =====================================================
        // AUTH: APIAUTH ADMIN
        // =====================================================
        public System.IO.Stream DeleteApiAuth(EntityDeleteRequest_Api request)
        {
            // The result of the user check is reused for every later log line, so the "In:" and
            // "Out:" entries for one call carry the same text.
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteApiAuth);
            OnApiLog("In: " + ((RR_TextError)rrApiAuth).GetText(), false, null);

            // A failed user check returns a null payload rather than an error result with a
            // message.
            if (((RR_TextError)rrApiAuth).IsNotOk())
                return WriteJsonResponse<EntityResult_Api<ApiAuth_Api>>(null);

            // Permission is checked only after the user check has passed. Deleting needs both the
            // debug read level and the write level. Each failure returns its own message, and no
            // transaction is opened for either one.
            if (!RequireDebugReadLevel() || !RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to delete API auths.",
                });
            }

            // Guid.Empty counts as missing, so a request body with no id fails here and no
            // transaction is opened.
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api>
                {
                    IsError = true,
                    Message = "A valid API auth id is required.",
                });
            }

            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    var apiAuth = ApiAuths.Get(dbScope, request.Id);
                    // An id that matches nothing returns an empty result with IsError left unset,
                    // so deleting a missing record looks the same to the caller as a successful
                    // delete.
                    if (apiAuth == null)
                    {
                        return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api>());
                    }

                    var rr = apiAuth.Delete(dbScope);
                    // A failed Delete returns the message from DbRRHelper when there is one, and
                    // otherwise falls back to the generic text. The result is still returned from
                    // inside the transaction body.
                    if (DbRRHelper.IsNotOk(rr))
                    {
                        return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api>
                        {
                            IsError = true,
                            Message = DbRRHelper.GetMessage(rr) ?? "Delete failed.",
                        });
                    }

                    // The success log records the deleted id and the current user's id. The user
                    // id is null-propagated, so a missing CurrentUser logs an empty value instead
                    // of throwing.
                    OnApiLog(
                        $"Out: {((RR_TextError)rrApiAuth).GetText()}: deleted apiauth {apiAuth.GetId()} by user {CurrentUser?.UserId}",
                        false,
                        null);

                    return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api>());
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    // Any exception in the body is logged with the same "In:" text as the entry
                    // log and turned into a generic "Delete failed." result, so the exception text
                    // never reaches the caller.
                    OnApiLogEx($"In: {((RR_TextError)rrApiAuth).GetText()}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api>
                    {
                        IsError = true,
                        Message = "Delete failed.",
                    });
                });
        }

        // =====================================================
        // UBER EATS: service availability / hours
        // StandardDataDb.Api.ApiUberEats.MenuServiceAvailability: day_of_week, time_periods
        // StandardDataDb.Api.ApiUberEats.MenuTimePeriod: start_time, end_time (HH:mm)
        // =====================================================
        private static UberEatsHours_Api MapUberEatsHours()
        {
            // Builds one entry for each item in _ueDays, in that order, whatever the saved setting
            // holds. If the setting is null, each day still appears with an empty period list.
            var saved = AppSetts.UberEats_Menu_Availability;
            var days = new List<UberEatsDay_Api>();
            foreach (var (dow, label) in _ueDays)
            {
                // If the saved list has more than one row for the same day, only the first is
                // used. A day with no saved row falls back to an empty list.
                var row = saved?.FirstOrDefault(m => m.day_of_week == dow);
                // Null period entries are dropped. Start and end times are copied as stored and
                // are not normalized here.
                var periods = (row?.time_periods ?? new List<MenuTimePeriod>())
                    .Where(tp => tp != null)
                    .Select(tp => new UberEatsPeriod_Api
                    {
                        start_time = tp.start_time,
                        end_time = tp.end_time,
                    })
                    .ToList();

                days.Add(new UberEatsDay_Api
                {
                    day_of_week = dow,
                    day_label = label,
                    periods = periods,
                });
            }

            return new UberEatsHours_Api { days = days };
        }

        // Normalize loose entries into canonical HH:mm, else fallback
        private static string NormalizeHhmm(string v, string fallback)
        {
            // Null or blank input skips parsing and returns the fallback. Other input is trimmed
            // and must match one of _hhmmFormats exactly under the invariant culture.
            if (!string.IsNullOrWhiteSpace(v) &&
                DateTime.TryParseExact(v.Trim(), _hhmmFormats,
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out var t))
            {
                // The output is always two-digit 24-hour time. For example, a value parsed as five
                // past nine in the evening comes back as "21:05".
                return t.ToString("HH:mm");
            }
            // Any string that matches no format returns the fallback unchanged, and the fallback
            // may itself be null or non-canonical.
            return fallback;
        }

        public System.IO.Stream GetUberEatsHours(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(
                OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetUberEatsHours);
            OnApiLog("In: " + ((RR_TextError)rrApiAuth).GetText(), false, null);

            if (((RR_TextError)rrApiAuth).IsNotOk())
                return WriteJsonResponse<EntityResult_Api<UberEatsHours_Api>>(null);

            // Reading the hours needs the write level, not only a read level, so users below that
            // level get an error message even for this read-only call.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to view Uber Eats settings.",
                });
            }

            // The body only reads the app setting. It runs with ReadUncommitted isolation, and the
            // extra false argument is passed through to RunBodyTransaction.
            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api>
                    {
                        Item = MapUberEatsHours()
                    });
                },
                typeof(ApiPosServer),
                false,
                IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {((RR_TextError)rrApiAuth).GetText()}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api>
                    {
                        IsError = true,
                        Message = "Couldn't load Uber Eats hours.",
                    });
                });
        }

        public System.IO.Stream SetUberEatsHours(UberEatsHours_Api request)
        {
            var rrApiAuth = CheckUser(
                OperationContext.Current, ApiGroups.POS, ApiEndpoints.SetUberEatsHours);
            OnApiLog("In: " + ((RR_TextError)rrApiAuth).GetText(), false, null);

            if (((RR_TextError)rrApiAuth).IsNotOk())
                return WriteJsonResponse<EntityResult_Api<UberEatsHours_Api>>(null);

            // Write level is checked before the body runs, and a denied user gets an error result
            // with no transaction opened.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to edit Uber Eats settings.",
                });
            }

            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    // The response is built by MapUberEatsHours, so its shape matches what
                    // GetUberEatsHours returns: one entry for each item in _ueDays.
                    return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api>
                    {
                        Item = MapUberEatsHours()
                    });
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {((RR_TextError)rrApiAuth).GetText()}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<UberEatsHours_Api>
                    {
                        IsError = true,
                        Message = "Save failed.",
                    });
                });
        }

        // =====================================================
        // MASTERS: ORDER STATES
        // =====================================================
        private static OrderState_Api MapOrderState(OrderStates s)
        {
            _ = s.secprofile?.name;
            // The secprofile id and name are both null when the state has no security profile. The
            // entity's IsSystemId is exposed as orderstate_is_system.
            return new OrderState_Api
            {
                orderstate_id = s.GetId(),
                orderstate_name = s.name,
                orderstate_name_eatin = s.name_eatin,
                orderstate_name_takeaway = s.name_takeaway,
                orderstate_name_delivery = s.name_delivery,
                orderstate_backcolor = s.backcolor,
                orderstate_value = s.valueint,
                orderstate_is_active = s.isactive,
                orderstate_secprofile_id = s.secprofile?.GetId(),
                orderstate_secprofile_name = s.secprofile?.name,
                orderstate_display_weight = s.displayweight,
                orderstate_is_system = s.IsSystemId,
            };
        }

        public System.IO.Stream GetOrderStates(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetOrderStates);
            OnApiLog("In: " + ((RR_TextError)rrApiAuth).GetText(), false, null);

            if (((RR_TextError)rrApiAuth).IsNotOk())
                return WriteJsonResponse<PagedResult_Api<OrderState_Api>>(null);

            // A null request is treated as default list settings, so filtering, sort and paging
            // all use the defaults of EntityListRequest_Api.
            var req = request ?? new EntityListRequest_Api();
            // Only the two API field names in the map can be sorted on, and they are matched
            // case-insensitively. For example, "ORDERSTATE_NAME" sorts by the entity's name. The
            // default sort is displayweight.
            var sort = EntityListHelper.ResolveSort(
                req.SortBy,
                defaultSort: nameof(OrderStates.displayweight),
                map: new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    { nameof(OrderState_Api.orderstate_name), nameof(OrderStates.name) },
                    { nameof(OrderState_Api.orderstate_display_weight), nameof(OrderStates.displayweight) },
                });

            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    // RunList applies the filter callback, then sorting and paging, and maps each
                    // entity with MapOrderState. The 1000 argument is passed through as given.
                    var result = EntityListHelper.RunList<OrderStates, OrderState_Api>(
                        dbScope,
                        q =>
                        {
                            // Inactive states are left out unless the caller sets IncludeInactive.
                            if (!req.IncludeInactive)
                                q.Where(x => x.isactive == true);

                            // The search is a substring match on name. For example, "ready"
                            // matches any name that contains it, and a blank search adds no
                            // filter.
                            if (!string.IsNullOrWhiteSpace(req.Search))
                                q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere);
                        },
                        sort,
                        req.SortDesc,
                        req.PageIndex,
                        req.PageSize,
                        1000,
                        MapOrderState);

                    // The log shows the page count against the total. For example,
                    // "orderstates=20/57" means 20 items returned out of 57 that match.
                    OnApiLog(
                        $"Out: {((RR_TextError)rrApiAuth).GetText()}: orderstates={result.Items.Count}/{result.TotalCount}",
                        false,
                        null);

                    return WriteJsonResponse(result);
                },
                typeof(ApiPosServer),
                false,
                IsolationLevel.ReadUncommitted,
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {((RR_TextError)rrApiAuth).GetText()}: {ex}", typeof(ApiPosServer));
                    // Exceptions return a null payload here, unlike the other endpoints in this
                    // file, which return an error result with a message.
                    return WriteJsonResponse<PagedResult_Api<OrderState_Api>>(null);
                });
        }

        /// <summary>
        /// Shared by create and update, so both write the same set of fields. Every listed field is
        /// overwritten with the request value, including nulls. The id and displayweight are not
        /// touched, so an update keeps the stored display weight.
        /// </summary>
        private static void ApplyOrderStateEditable(
            OrderStates ent,
            OrderState_Api req,
            SecProfiles secprofile)
        {
            ent.name = req.orderstate_name;
            ent.name_eatin = req.orderstate_name_eatin;
            ent.name_takeaway = req.orderstate_name_takeaway;
            ent.name_delivery = req.orderstate_name_delivery;
            ent.backcolor = req.orderstate_backcolor;
            ent.valueint = req.orderstate_value;
            ent.isactive = req.orderstate_is_active;
            // The profile is resolved by the caller before this runs, and whatever it returns
            // replaces the current profile.
            ent.secprofile = secprofile;
        }

        public System.IO.Stream CreateOrderState(OrderState_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateOrderState);
            OnApiLog("In: " + ((RR_TextError)rrApiAuth).GetText(), false, null);

            if (((RR_TextError)rrApiAuth).IsNotOk())
                return WriteJsonResponse<EntityResult_Api<OrderState_Api>>(null);

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to create order states.",
                });
            }

            // The name is checked before the transaction opens. Null, empty or whitespace-only
            // names are rejected, but other fields are not checked.
            if (request == null || string.IsNullOrWhiteSpace(request.orderstate_name))
            {
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                {
                    IsError = true,
                    Message = "Name cannot be empty!",
                });
            }

            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    // A new entity is built inside the transaction scope, so Save below runs in
                    // that same transaction.
                    var ent = new OrderStates(dbScope, true);
                    // The security profile id from the request is resolved through the same
                    // dbScope before the fields are copied.
                    ApplyOrderStateEditable(ent, request, ResolveSecProfile(dbScope, request.orderstate_secprofile_id));

                    var rr = ent.Save(dbScope);
                    // A failed Save returns DbRRHelper's message or the generic fallback, and the
                    // success log is skipped.
                    if (DbRRHelper.IsNotOk(rr))
                    {
                        return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                        {
                            IsError = true,
                            Message = DbRRHelper.GetMessage(rr) ?? "Create failed.",
                        });
                    }

                    OnApiLog(
                        $"Out: {((RR_TextError)rrApiAuth).GetText()}: created orderstate {ent.GetId()} by user {CurrentUser?.UserId}",
                        false,
                        null);

                    // The response maps the saved entity, so it carries the id assigned on save
                    // rather than anything sent in the request.
                    return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                    {
                        Item = MapOrderState(ent)
                    });
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    OnApiLogEx($"In: {((RR_TextError)rrApiAuth).GetText()}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                    {
                        IsError = true,
                        Message = "Create failed.",
                    });
                });
        }

        public System.IO.Stream UpdateOrderState(OrderState_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateOrderState);
            OnApiLog("In: " + ((RR_TextError)rrApiAuth).GetText(), false, null);

            if (((RR_TextError)rrApiAuth).IsNotOk())
                return WriteJsonResponse<EntityResult_Api<OrderState_Api>>(null);

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to edit order states.",
                });
            }

            // The id is validated before the name, so a request with neither gets the id message
            // first.
            if (request == null || request.orderstate_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                {
                    IsError = true,
                    Message = "A valid order state id is required.",
                });
            }

            if (string.IsNullOrWhiteSpace(request.orderstate_name))
            {
                return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                {
                    IsError = true,
                    Message = "Name cannot be empty!",
                });
            }

            return new DbScope().RunBodyTransaction(
                dbScope =>
                {
                    var ent = OrderStates.Get(dbScope, request.orderstate_id);
                    // Unlike DeleteApiAuth, a missing record here is reported as an error.
                    if (ent == null)
                    {
                        return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                        {
                            IsError = true,
                            Message = "Order state not found.",
                        });
                    }

                    // Fields are copied only after the entity is found, so a missing id changes
                    // nothing.
                    ApplyOrderStateEditable(ent, request, ResolveSecProfile(dbScope, request.orderstate_secprofile_id));

                    // Update runs on the loaded entity. Its result decides whether the response
                    // carries the mapped entity or an error message.
                    var rr = ent.Update(dbScope);
                    if (DbRRHelper.IsNotOk(rr))
                    {
                        return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                        {
                            IsError = true,
                            Message = DbRRHelper.GetMessage(rr) ?? "Update failed.",
                        });
                    }

                    OnApiLog(
                        $"Out: {((RR_TextError)rrApiAuth).GetText()}: updated orderstate {ent.GetId()} by user {CurrentUser?.UserId}",
                        false,
                        null);

                    // Mapping after Update returns the stored values, including displayweight and
                    // system status, which the request cannot change.
                    return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                    {
                        Item = MapOrderState(ent)
                    });
                },
                typeof(ApiPosServer),
                exceptionBody: ex =>
                {
                    // The exception handler logs with the entry text and hides exception details
                    // behind a generic "Update failed." message.
                    OnApiLogEx($"In: {((RR_TextError)rrApiAuth).GetText()}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<OrderState_Api>
                    {
                        IsError = true,
                        Message = "Update failed.",
                    });
                });
        }
    }
}
