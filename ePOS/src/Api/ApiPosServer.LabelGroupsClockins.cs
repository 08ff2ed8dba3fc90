/*
 * Implements the label-group write endpoints and the clock-in and login-history report endpoints
 * of the POS API, plus mappers that turn database entities into API response objects. Every public
 * endpoint first authenticates through CheckUser, logs the "In:" line and returns early on
 * failure. It then does its work inside a DbScope transaction, whose exception handler logs the
 * error and answers with a generic error or a null result. The three label-group operations also
 * require write level and reject non-label groups. The two reports turn an optional local
 * calendar-day range into a half-open UTC range and page results through EntityListHelper.RunList
 * with a mapper.
 */
using Equin.ApplicationFramework;
using JalsaLix.ApiContracts;
using Newtonsoft.Json;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using StandardPure;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using Utilities;


namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1 
    {
        #region label groups

        public Stream CreateLabelGroup(LabelGroup_Api request)
        {
            // Authentication comes first so that even rejected calls leave an "In:" log line
            // carrying the auth result text.
            var rrApiAuth = CheckUser(OperationContext.Current
                , ApiGroups.POS
                , ApiEndpoints.CreateLabelGroup);
            OnApiLog(string.Concat("In: ", RRHelper.GetText(rrApiAuth)));
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                // On failed authentication the response is a null result rather than an error
                // message, so an unauthenticated caller gets no IsError text.
                return WriteJsonResponse(null as EntityResult_Api<LabelGroup_Api>);
            }
            // Write permission is checked only after authentication succeeds, so a caller who
            // fails both checks gets the authentication response, not this permission message.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "You do not have permission to create label groups." });
            }
            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "Request is required." });
            }

            #region BODY
            {
                // The save runs in a transaction; any exception inside it goes to exceptionBody,
                // which logs the full exception and returns a fixed "Create failed." message
                // instead of the exception text.
                return new DbScope().RunBodyTransaction(dbScope =>
                {
                    // A new group is created with its type fixed to Label, so a create request
                    // cannot produce another kind of group.
                    Groups entity = new Groups(dbScope, Groups.GroupType.Label, true);
                    // Editable fields from the request are copied onto the new entity before Save;
                    // the same helper is used by UpdateLabelGroup, so both endpoints accept the
                    // same set of fields.
                    ApplyLabelGroupEditable(entity, request);

                    var saveRR = entity.Save(dbScope);
                    if (DbRRHelper.IsNotOk(saveRR))
                    {
                        // The database result's own message is preferred; the fixed text is used
                        // only when that message is null.
                        return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = DbRRHelper.GetMessage(saveRR) ?? "Create failed." });
                    }

                    OnApiLog(String.Format("Out: {0}: created labelgroup {1} by user {2}"
                        , RRHelper.GetText(rrApiAuth)
                        , EntityHelper.GetId(entity)
                        , CurrentUser?.UserId
                        ));
                    // The response carries the saved entity mapped back to the API shape, so the
                    // caller receives the id assigned during Save.
                    return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api>
                    {
                        Item = MapLabelGroup(entity)
                    });
                }, typeof(ApiPosServer)
                    , exceptionBody: ex =>
                    {
                        OnApiLogEx(string.Concat("In: ", RRHelper.GetText(rrApiAuth), ": ", ex), typeof(ApiPosServer));
                        return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "Create failed." });
                    });
            }
            #endregion
        }

        public Stream UpdateLabelGroup(LabelGroup_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current
                , ApiGroups.POS
                , ApiEndpoints.UpdateLabelGroup);
            OnApiLog(string.Concat("In: ", RRHelper.GetText(rrApiAuth)));
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as EntityResult_Api<LabelGroup_Api>);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "You do not have permission to edit label groups." });
            }
            // An empty Guid is rejected before any database work, since an update needs an
            // existing row to load.
            if (request == null || request.labelgroup_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "A valid label group id is required." });
            }

            #region BODY
            {
                return new DbScope().RunBodyTransaction(dbScope =>
                {
                    var entity = Groups.Get(dbScope, request.labelgroup_id);
                    // A group that exists but is not of Label type is reported as "not found",
                    // which keeps this endpoint from editing other kinds of groups that share the
                    // Groups table.
                    if (entity == null || entity.type != (int)Groups.GroupType.Label)
                    {
                        return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "Label group not found." });
                    }
                    ApplyLabelGroupEditable(entity, request);

                    // Update is used here where create uses Save, because the entity was loaded
                    // from the database rather than newly constructed.
                    var saveRR = entity.Update(dbScope);
                    if (DbRRHelper.IsNotOk(saveRR))
                    {
                        return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = DbRRHelper.GetMessage(saveRR) ?? "Update failed." });
                    }

                    OnApiLog(String.Format("Out: {0}: updated labelgroup {1} by user {2}"
                        , RRHelper.GetText(rrApiAuth)
                        , EntityHelper.GetId(entity)
                        , CurrentUser?.UserId
                        ));
                    return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api>
                    {
                        Item = MapLabelGroup(entity)
                    });
                }, typeof(ApiPosServer)
                    , exceptionBody: ex =>
                    {
                        OnApiLogEx(string.Concat("In: ", RRHelper.GetText(rrApiAuth), ": ", ex), typeof(ApiPosServer));
                        return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "Update failed." });
                    });
            }
            #endregion
        }

        public Stream DeleteLabelGroup(EntityDeleteRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current
                , ApiGroups.POS
                , ApiEndpoints.DeleteLabelGroup);
            OnApiLog(string.Concat("In: ", RRHelper.GetText(rrApiAuth)));
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as EntityResult_Api<LabelGroup_Api>);
            }
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "You do not have permission to delete label groups." });
            }
            // Delete takes a generic delete request, so the id comes from request.Id rather than
            // labelgroup_id.
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "A valid label group id is required." });
            }

            #region BODY
            {
                return new DbScope().RunBodyTransaction(dbScope =>
                {
                    var entity = Groups.Get(dbScope, request.Id);
                    // A missing id or a non-label group returns an empty result with no error, so
                    // deleting something already gone looks the same to the caller as a successful
                    // delete, though no "Out:" line is logged.
                    if (entity == null || entity.type != (int)Groups.GroupType.Label)
                    {
                        return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api>());
                    }
                    // Only groups confirmed as Label type reach the delete call.
                    var deleteRR = entity.Delete(dbScope);
                    if (DbRRHelper.IsNotOk(deleteRR))
                    {
                        return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = DbRRHelper.GetMessage(deleteRR) ?? "Delete failed." });
                    }

                    OnApiLog(String.Format("Out: {0}: deleted labelgroup {1} by user {2}"
                        , RRHelper.GetText(rrApiAuth)
                        , EntityHelper.GetId(entity)
                        , CurrentUser?.UserId
                        ));
                    return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api>());
                }, typeof(ApiPosServer)
                    , exceptionBody: ex =>
                    {
                        OnApiLogEx(string.Concat("In: ", RRHelper.GetText(rrApiAuth), ": ", ex), typeof(ApiPosServer));
                        return WriteJsonResponse(new EntityResult_Api<LabelGroup_Api> { IsError = true, Message = "Delete failed." });
                    });
            }
            #endregion
        }

        #endregion

        #region reports: clock-ins

        /// <summary>
        /// Builds the API view of one clock-in; the running-clock case is kept by sending a null
        /// end time when ended is null.
        /// </summary>
        static Clockin_Api MapClockin(Clockins c)
        {
            // Reads the related user, job and end-of-day values and discards them, so those
            // related objects are accessed before the display properties below use them; the ?.
            // operators keep a missing relation from throwing here.
            _ = c.user?.name;
            _ = c.userjob?.name;
            _ = c.eod?.nr;
            return new Clockin_Api
            {
                clockin_id = EntityHelper.GetId(c),
                clockin_number = c.NumberDisplay,
                clockin_type = c.type,
                clockin_type_name = c.TypeDisplay,
                clockin_user_name = c.UserName,
                clockin_job_name = c.UserJobName,
                clockin_eod_nr = c.EodNr,
                clockin_started = DateHelper.UtcToUnixTime(c.started),
                clockin_ended = c.ended == null ? (ulong?)null : DateHelper.UtcToUnixTime(c.ended.Value),
                clockin_duration = c.DurationHmmDisplay
            };
        }

        /// <summary>
        /// The report has no write-level check, so any caller who passes CheckUser for this
        /// endpoint can read it.
        /// </summary>
        public Stream GetClockins(ClockinListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current
                , ApiGroups.POS
                , ApiEndpoints.GetClockins);
            OnApiLog(string.Concat("In: ", RRHelper.GetText(rrApiAuth)));
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as PagedResult_Api<Clockin_Api>);
            }

            // A null request is replaced with a default request, so a bare call lists from the
            // first page with default sorting and no filters.
            var req = request ?? new ClockinListRequest_Api();
            // Client sort names are matched case-insensitively and translated to entity property
            // names; "started" is passed as the fallback sort.
            var sort = EntityListHelper.ResolveSort(req.SortBy, "started", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "clockin_started", "started" },
                { "clockin_nr", "nr" },
            });
            int[] attendanceTypes = { (int)Clockins.ClockinType.ClockInOut, (int)Clockins.ClockinType.ClockInOut };
            // FromDate is treated as a local calendar day: its midnight in server local time
            // becomes the UTC lower bound. For example, with a server offset of +02:00, midnight
            // starting day D becomes 22:00 UTC on the day before D.
            DateTime? fromUtc = req.FromDate.HasValue
                ? DateTime.SpecifyKind(req.FromDate.Value.Date, DateTimeKind.Local).ToUniversalTime()
                : (DateTime?)null;
            // ToDate is moved to the following local midnight and used as an exclusive upper
            // bound, so every clock-in started on the ToDate day is included, including ones after
            // 23:59:00.
            DateTime? toUtc = req.ToDate.HasValue
                ? DateTime.SpecifyKind(req.ToDate.Value.Date.AddDays(1), DateTimeKind.Local).ToUniversalTime()
                : (DateTime?)null;

            #region BODY
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // RunList applies the filters below, the resolved sort and direction, the paging
                // values capped at 1000 rows per page, and maps each row with MapClockin into a
                // paged result holding Items and TotalCount.
                var result = EntityListHelper.RunList<Clockins, Clockin_Api>(
                    dbScope,
                    q =>
                    {
                        // Rows are restricted to the clock-in types listed in attendanceTypes
                        // before the optional filters are added.
                        q.WhereRestrictionOn(c => c.type).IsIn(attendanceTypes);
                        if (fromUtc.HasValue)
                        {
                            q.Where(c => c.started >= fromUtc.Value);
                        }
                        if (toUtc.HasValue)
                        {
                            q.Where(c => c.started < toUtc.Value);
                        }
                        // The user and end-of-day filters compare against the related entity id,
                        // so they add conditions only when the request supplies those ids.
                        if (req.UserId.HasValue)
                        {
                            q.Where(c => c.user.id == req.UserId.Value);
                        }
                        if (req.EodId.HasValue)
                        {
                            q.Where(c => c.eod.id == req.EodId.Value);
                        }
                    },
                    sort,
                    req.SortDesc,
                    req.PageIndex,
                    req.PageSize,
                    maxPageSize: 1000,
                    map: MapClockin);

                // The log line records the row count of this page against the total matching
                // count, e.g. "clockins=50/312".
                OnApiLog(String.Format("Out: {0}: clockins={1}/{2}"
                    , RRHelper.GetText(rrApiAuth)
                    , result.Items.Count
                    , result.TotalCount
                    ));
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted
                , exceptionBody: ex =>
                {
                    OnApiLogEx(string.Concat("In: ", RRHelper.GetText(rrApiAuth), ": ", ex), typeof(ApiPosServer));
                    // A failed query returns a null paged result rather than an error message.
                    return WriteJsonResponse(null as PagedResult_Api<Clockin_Api>);
                });
            #endregion
        }
        #endregion

        #region reports: login history (sessions)

        /// <summary>
        /// Builds the API view of one login session, including host, application version and mode
        /// details, and the cash register number.
        /// </summary>
        static Session_Api MapSession(Sessions s)
        {
            // As in MapClockin, the related user and cash register are read and discarded before
            // the display properties are used, with ?. guarding missing relations.
            _ = s.user?.name;
            _ = s.cashregister?.nr;
            return new Session_Api
            {
                session_id = EntityHelper.GetId(s),
                session_user_name = s.UserName,
                session_status = s.status,
                session_status_name = s.StatusDisplay,
                session_created = DateHelper.UtcToUnixTime(s.created),
                session_finished = DateHelper.UtcToUnixTime(s.finished),
                session_ping = DateHelper.UtcToUnixTime(s.ping),
                session_cash_register_nr = s.CRNR,
                session_hostname = s.hostname,
                session_hostip = s.hostip,
                session_appver = s.appver,
                session_appmode = s.appmode
            };
        }

        public Stream GetLoginHistory(SessionListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current
                , ApiGroups.POS
                , ApiEndpoints.GetLoginHistory);
            OnApiLog(string.Concat("In: ", RRHelper.GetText(rrApiAuth)));
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as PagedResult_Api<Session_Api>);
            }

            // A null request becomes a default request, as in GetClockins.
            var req = request ?? new SessionListRequest_Api();
            // Only "session_created" is translated; "created" is the fallback sort.
            var sort = EntityListHelper.ResolveSort(req.SortBy, "created", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "session_created", "created" }
            });
            // When no sort field is given the list is forced to descending order, so by default
            // the newest sessions come first; an explicit SortBy follows the client's SortDesc.
            var sortDesc = string.IsNullOrWhiteSpace(req.SortBy) || req.SortDesc;
            // Same local-day to UTC conversion as GetClockins, applied here to the session
            // creation time.
            DateTime? fromUtc = req.FromDate.HasValue
                ? DateTime.SpecifyKind(req.FromDate.Value.Date, DateTimeKind.Local).ToUniversalTime()
                : (DateTime?)null;
            DateTime? toUtc = req.ToDate.HasValue
                ? DateTime.SpecifyKind(req.ToDate.Value.Date.AddDays(1), DateTimeKind.Local).ToUniversalTime()
                : (DateTime?)null;

            #region BODY
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // Paging is capped at 1000 rows per page and rows are mapped with MapSession.
                var result = EntityListHelper.RunList<Sessions, Session_Api>(
                    dbScope,
                    q =>
                    {
                        // Only sessions of Normal type are listed; other session types never
                        // appear in login history.
                        q.Where(s => s.type == (int)Sessions.SessionType.Normal);
                        if (fromUtc.HasValue)
                        {
                            q.Where(s => s.created >= fromUtc.Value);
                        }
                        if (toUtc.HasValue)
                        {
                            q.Where(s => s.created < toUtc.Value);
                        }
                        // The user filter is the only optional filter besides the date range;
                        // there is no end-of-day filter for sessions.
                        if (req.UserId.HasValue)
                        {
                            q.Where(s => s.user.id == req.UserId.Value);
                        }
                    },
                    sort,
                    sortDesc,
                    req.PageIndex,
                    req.PageSize,
                    maxPageSize: 1000,
                    map: MapSession);

                OnApiLog(String.Format("Out: {0}: sessions={1}/{2}"
                    , RRHelper.GetText(rrApiAuth)
                    , result.Items.Count
                    , result.TotalCount
                    ));
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted
                , exceptionBody: ex =>
                {
                    OnApiLogEx(string.Concat("In: ", RRHelper.GetText(rrApiAuth), ": ", ex), typeof(ApiPosServer));
                    return WriteJsonResponse(null as PagedResult_Api<Session_Api>);
                });
            #endregion
        }
        #endregion

        #region receipts

        /// <summary>
        /// Builds the API view of one receipt, using the gross total as receipt_total.
        /// </summary>
        static Receipt_Api MapReceipt(Receipts r)
        {
            return new Receipt_Api
            {
                receipt_id = EntityHelper.GetId(r),
                receipt_nr = r.nr,
                receipt_number = r.Number,
                receipt_finalized = r.finalized.HasValue
                    ? DateHelper.UtcToUnixTime(r.finalized.Value)
                    : (ulong?)null,
                receipt_total = r.total_brutto,
                receipt_type_name = r.TypeDisplay,
                receipt_status_name = r.StatusDisplay,
                receipt_eod_nr = r.eodnr,
                receipt_user_name = r.UserName,
                receipt_price_level_name = EntityHelper.IsInit(r.pricelvl) ? r.pricelvl.name : null,
                receipt_desk = r.DeskAndSeatName
            };
        }
        #endregion
    }
}
