/*
 * Serves the paged cashup list for the POS API. GetCashups checks the caller against the POS
 * group. It then opens a read-uncommitted transaction in which EntityListHelper.RunList queries
 * Cashups with no filter, sorts and pages them, and converts each row through MapCashup before the
 * page is written as JSON. A failed auth check and an exception in the body both produce a JSON
 * response with a null body, so a client cannot tell the two apart from the payload alone.
 */
using JalsaLix.ApiContracts;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        /// <summary>
        /// Turns one cashup entity into its API shape; it walks lazy associations, so it must be
        /// called inside the open database scope that loaded the entity.
        /// </summary>
        private static Cashup_Api MapCashup(Cashups c)
        {
            // Load the lazy associations while the session is open.
            var createSession = c.createsession;
            // Each null-conditional chain stops at the first missing link, so a cashup that was
            // never checked out or counted yields nulls here instead of throwing.
            var _u1 = createSession?.user;
            var _un1 = _u1?.name;
            var checkedoutSession = c.checkedoutsession;
            var _u2 = checkedoutSession?.user;
            var _un2 = _u2?.name;
            var countedSession = c.countedsession;
            var _u3 = countedSession?.user;
            var _un3 = _u3?.name;
            var drawerCr = c.drawercr;
            var _cr = drawerCr?.nr;
            var floatCashupLog = c.floatcashuplog;
            var _flt = floatCashupLog?.comment;
            var createClockin = c.createclockin;
            var createEod = createClockin?.eod;
            var _eodNr = createEod?.nr;

            // The three timestamps are converted from UTC to Unix time; the other fields are read
            // from the entity's own columns and properties.
            return new Cashup_Api
            {
                cashup_id = EntityHelper.GetId(c),
                cashup_nr = c.nr,

                cashup_label = c.name,

                cashup_status = c.status,
                cashup_status_name = c.StatusName,

                cashup_drawer_option = c.draweroption,
                cashup_drawer_option_name = c.DrawerOptionName,
                cashup_drawer_cr_nr = c.DrawerCrNr,
                cashup_eod_nr = c.CreateEodNr,

                cashup_float_amount = c.FloatCashupLogTotalBrutto,
                cashup_float_comment = c.FloatCashupLogComment,

                cashup_created_by = c.CreateSessionUserName,
                cashup_checkedout_by = c.CheckedoutSessionUserName,
                cashup_counted_by = c.CountedSessionUserName,

                cashup_created = DateHelper.UtcToUnixTime(c.created),
                cashup_checkedout = DateHelper.UtcToUnixTime(c.checkedout),
                cashup_counted = DateHelper.UtcToUnixTime(c.counted),
            };
        }
        public System.IO.Stream GetCashups(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetCashups);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            // A rejected caller gets a null JSON body rather than an error object, and no database
            // work is started.
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<PagedResult_Api<Cashup_Api>>(null);
            }

            // A missing request body is treated as an empty request, so the default sort and
            // paging apply.
            var req = request ?? new EntityListRequest_Api();

            // Field map: cashup_nr -> nr
            var sort = EntityListHelper.ResolveSort(
                req.SortBy,
                "nr",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    { "cashup_nr", "nr" },
                });

            // Default desc (newest first)
            var desc = string.IsNullOrWhiteSpace(req.SortBy) || req.SortDesc;

            // With no SortBy, desc is true whatever SortDesc says; with SortBy "cashup_nr" and
            // SortDesc false, the list is ascending by nr.
            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                // The empty filter lambda adds no restriction, so every cashup is eligible and
                // only sorting and the page window narrow the result; 1000 is passed as the
                // maximum page size.
                var page = EntityListHelper.RunList<Cashups, Cashup_Api>(
                    dbScope,
                    (q) => { },
                    sort: sort,
                    sortDesc: desc,
                    pageIndex: req.PageIndex,
                    pageSize: req.PageSize,
                    maxPageSize: 1000,
                    map: MapCashup);

                // Logs the item count on this page against the total match count, e.g.
                // cashups=50/420.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: cashups={page.Items.Count}/{page.TotalCount}", false);

                return WriteJsonResponse(page);
            },
            typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (ex) =>
            {
                // Any exception in the body is logged with the caller's auth text and answered
                // with the same null body as a failed auth.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Cashup_Api>>(null);
            });
        }
    }
}
