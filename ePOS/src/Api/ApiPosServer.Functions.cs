/*
 * Lists the audit-trail functions for the POS API without touching the database. GetFunctions
 * takes every value of the FnNumbers enum and keeps those FnHelper.IsAuditTrail accepts. It turns
 * each one into a display name, optionally filters by search text, sorts by name and returns them
 * all as one page.
 */
using JalsaLix.ApiContracts;
using StandardPure;
using StandardUtilities;
using System;
using System.Linq;
using System.ServiceModel;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        public System.IO.Stream GetFunctions(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetFunctions);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<PagedResult_Api<Function_Api>>(null);
            }

            try
            {
                // Only Search is read from the request; its sort and paging fields have no effect
                // here.
                EntityListRequest_Api req = request ?? new EntityListRequest_Api();

                // Fn enum values used for "Audit Trail" settings.
                var filtered = Enum.GetValues(typeof(FnNumbers))
                    .Cast<FnNumbers>()
                    .Where(fn => FnHelper.IsAuditTrail((int)fn));

                // The query stays deferred, and the search filter and sort below run only when
                // ToList enumerates it.
                var list = filtered
                    .Select(fn => new Function_Api
                    {
                        function_nr = (int)fn,
                        function_name = StrHelper.SpaceULcase(fn.ToString()),
                    });

                if (!string.IsNullOrWhiteSpace(req.Search))
                {
                    // Matching is a case-insensitive substring test on the formatted display name,
                    // not on the raw enum identifier.
                    list = list.Where(f => f.function_name.IndexOf(req.Search, StringComparison.OrdinalIgnoreCase) >= 0);
                }

                var rows = list.OrderBy(f => f.function_name).ToList();

                // All matches come back as page 0 with PageSize equal to the row count, so no
                // matches gives 0 items and PageSize 0.
                var page = new PagedResult_Api<Function_Api>
                {
                    Items = rows,
                    TotalCount = rows.Count,
                    PageIndex = 0,
                    PageSize = rows.Count,
                };

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: functions={rows.Count}", false);

                return WriteJsonResponse(page);
            }
            catch (Exception e)
            {
                // Any failure is logged and answered with a null body, as for a failed auth.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {e}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Function_Api>>(null);
            }
        }
    }
}
