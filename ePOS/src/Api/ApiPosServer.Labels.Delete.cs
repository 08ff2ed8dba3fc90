/*
 * Deletes one label, an Articles row of type Label, for the POS API after checking the caller, the
 * write level and the id. The lookup, the type check and Delete run in one DbScope transaction,
 * and every outcome is written as an EntityResult_Api of Label_Api.
 */
using DataDb.Api;
using Equin.ApplicationFramework;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.IO;
using System.Linq.Expressions;
using System.ServiceModel;
using static StandardDataDb.Entities.Articles;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        public Stream DeleteLabel(EntityDeleteRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteLabel);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<Label_Api>>(null);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "You do not have permission to delete labels." });
            // A null request or an empty id fails before any database scope opens.
            if (request?.Id == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "A valid label id is required." });

            return (new DbScope(null)).RunBodyTransaction<Stream>(dbScope =>
            {
                var ent = BaseEntity<Articles>.Get(dbScope, request.Id);
                // A missing id or an article of another type gives an empty result with no error.
                // Other article types therefore cannot be deleted here, and a repeated delete
                // reports success.
                if (ent == null || ent.type != (int)Articles.ArticleType.Label)
                    return WriteJsonResponse(new EntityResult_Api<Label_Api>());

                var drr = ent.Delete(dbScope);
                // A failure from Delete passes on its message, falling back to "Delete failed." if
                // it has none.
                if (drr.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = drr.GetMessage() ?? "Delete failed." });

                OnApiLog($"Out: {rrApiAuth.GetText()}: deleted label {ent.GetId()} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<Label_Api>());
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "Delete failed." });
            }
            );
        }
    }
}
