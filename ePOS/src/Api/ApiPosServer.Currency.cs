/*
 * Handles the POS API request that deletes one currency by id. The caller must pass the POS auth
 * check and RequireWriteLevel, and the id must be non-empty, before a transaction loads the
 * currency and calls its Delete. Except for a failed auth check, which yields a null body, the
 * reply is an EntityResult_Api with no item. It is empty on success or when the currency is
 * already gone, and carries IsError with a message on refusal, failure or exception.
 */
using JalsaLix.ApiContracts;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.ServiceModel;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        public System.IO.Stream DeleteCurrency(EntityDeleteRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteCurrency);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Currency_Api>>(null);
            }

            // Write permission is checked only after auth has passed, so a caller without it gets
            // a readable error message instead of a null body.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "You do not have permission to delete currencies." });
            }

            // A null request or a Guid.Empty id is rejected before any transaction is opened.
            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "A valid currency id is required." });
            }

            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                var currency = BaseEntity<Currencies>.Get(dbScope, request.Id);

                if (currency == null)
                {
                    return WriteJsonResponse<EntityResult_Api<Currency_Api>>(new EntityResult_Api<Currency_Api>
                    {
                        // Idempotent delete: already-missing == success.
                        // Clients can call DELETE twice without the second call erroring.
                    });
                }

                // Delete reports failure through its result object; that message is passed on,
                // with "Delete failed." used when it has none.
                var rrDel = currency.Delete(dbScope);

                if (DbRRHelper.IsNotOk(rrDel))
                {
                    return WriteJsonResponse(new EntityResult_Api<Currency_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rrDel) ?? "Delete failed."
                    });
                }

                // If CurrentUser is null, the interpolation writes an empty user id rather than
                // throwing.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted currency {EntityHelper.GetId(currency)} by user {CurrentUser?.UserId}", false);

                return WriteJsonResponse(new EntityResult_Api<Currency_Api>());
            },
            typeof(ApiPosServer),
            useNoCascadeFactory: false,
            exceptionBody: (ex) =>
            {
                // The client only sees the generic message; the full exception text goes to the
                // log.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "Delete failed." });
            });
        }
    }
}
