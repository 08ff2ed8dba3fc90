/*
 * Adds gratuity creation to the point-of-sale API, following the same flow as CreateDiscount. The
 * endpoint authenticates the caller, checks write permission, rejects a null body, saves inside a
 * DbScope transaction and returns the mapped entity. Field copying lives in ApplyGratuityEditable,
 * and the security profile is resolved through ResolveSecProfile from the discount half of this
 * class.
 */
using System.IO;
using System.Linq.Expressions;
using JalsaLix.ApiContracts;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        /// <summary>
        /// Copies every editable gratuity field, so a value left out of the request is stored as
        /// that field's default. displayweight is not set here. The security profile is assigned
        /// even when it is null.
        /// </summary>
        static void ApplyGratuityEditable(Gratuities ent, Gratuity_Api req, SecProfiles secprofile)
        {
            ent.name                   = req.gratuity_name;
            ent.descr                  = req.gratuity_descr;
            ent.receiptname            = req.gratuity_receiptname;
            ent.type                   = req.gratuity_type;
            ent.value                  = req.gratuity_value;
            ent.minvalue               = req.gratuity_minvalue;
            ent.maxvalue               = req.gratuity_maxvalue;
            ent.isprintsuggested       = req.gratuity_is_print_suggested;
            ent.isactive               = req.gratuity_is_active;
            ent.secprofile             = secprofile;
        }

        /// <summary>
        /// Creates a gratuity. A failed authentication gets a JSON body built from null, while a
        /// missing permission or a null request gets an error message.
        /// </summary>
        public Stream CreateGratuity(Gratuity_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS,
                ApiEndpoints.CreateGratuity);

            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Gratuity_Api>>(null);
            }

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "You do not have permission to create gratuities." });
            }

            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "Request is required." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var ent = new Gratuities(dbScope, true);
                // A null or Guid.Empty profile id leaves the new gratuity without a security
                // profile.
                ApplyGratuityEditable(ent, request, ResolveSecProfile(dbScope, request.gratuity_secprofile_id));

                DbRR rrSave = ent.Save(dbScope);

                // The save's own message is preferred, and the generic "Create failed." is used
                // only if it has none.
                if (DbRRHelper.IsNotOk(rrSave))
                {
                    return WriteJsonResponse(new EntityResult_Api<Gratuity_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rrSave) ?? "Create failed."
                    });
                }

                OnApiLog(string.Format("Out: {0}: created gratuity {1} by user {2}", RRHelper.GetText(rrApiAuth), ent.GetId(), CurrentUser?.UserId));

                return WriteJsonResponse(new EntityResult_Api<Gratuity_Api> { Item = MapGratuity(ent) });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Gratuity_Api> { IsError = true, Message = "Create failed." });
            });
        }
    }
}
