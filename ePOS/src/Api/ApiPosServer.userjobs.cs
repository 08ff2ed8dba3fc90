/*
 * Deletes one user job by id and reports the outcome as JSON. The caller is checked for this
 * endpoint, must have write level and must send a non-empty id before a transaction loads and
 * deletes the job. Exceptions inside the transaction are logged and answered with a fixed failure
 * message.
 */
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using ePOS.Api;
using System.IO;
using System.ServiceModel;
using JalsaLix.ApiContracts;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        public Stream DeleteUserJob(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteUserJob);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                // A rejected caller gets a JSON body for a null result, not an error object.
                return WriteJsonResponse(null as EntityResult_Api<UserJob_Api>);
            }

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api> { IsError = true, Message = "You do not have permission to delete user jobs." });
            }

            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api> { IsError = true, Message = "A valid user job id is required." });
            }

            return new DbScope((DbScope)null, false).RunBodyTransaction(dbScope =>
            {
                UserJobs ent = UserJobs.Get(dbScope, request.Id);
                // A missing job gives an empty, non-error result, so a repeated delete of the same
                // id also reports success.
                if (ent == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<UserJob_Api>());
                }
                DbRR rr = ent.Delete(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    // Delete's own message is returned when it has one; otherwise the generic text
                    // is used.
                    return WriteJsonResponse(new EntityResult_Api<UserJob_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Delete failed." });
                }
                // The log records the deleted id and the acting user, which is empty when
                // CurrentUser is null.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted userjob {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}", false);
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api>());
            },
            typeof(ApiPosServer),
            false,
            null,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<UserJob_Api> { IsError = true, Message = "Delete failed." });
            });
        }
    }
}
