/*
 * Reorders deletion codes so that their displayweight values follow the order of the ids the
 * client sends. The call needs authentication, write level and a non-empty id list. Inside one
 * transaction it loads the codes in request order, works out the target weights and updates only
 * the rows whose weight changes. A failed update or an exception returns an error result.
 */
using Devices;
using Equin.ApplicationFramework;
using JalsaLix.ApiContracts;
using Krypton.Toolkit;
using Microsoft.Data.SqlClient;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardPure;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using static Krypton.Toolkit.KryptonForm;
using System.Drawing.Printing;
using System.Windows.Forms;
using static NHibernate.Criterion.MatchMode;
using System.Text.Json;
using DataDb.Api;
using ReportDb;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using DataDb;
using ePOS.Api;
using Newtonsoft.Json.Linq;
using Microsoft.ServiceBus;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        // =================================================================
        // Reorder Deletion Codes
        // =================================================================

        public Stream ReorderDeleteCodes(EntityReorderRequest_Api request)
        {
            // The same POS group and auth flow as the other endpoints on this class apply here.
            ApiGroups apiGroup = ApiGroups.POS;
            ApiEndpoints endpoint = ApiEndpoints.ReorderDeleteCodes;

            var rrApiAuth = CheckUser(OperationContext.Current, apiGroup, endpoint);

            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<DeleteCode_Api>>(null);

            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to reorder deletion codes."
                });

            // A null request, a null id list and an empty id list are all rejected before any
            // transaction is opened.
            if (request?.ids == null || request.ids.Count == 0)
                return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                {
                    IsError = true,
                    Message = "No deletion codes to reorder."
                });

            var dbs = new DbScope(null, false);

            return dbs.RunBodyTransaction<Stream>(
                dbScope =>
                {
                    // Load every entity, preserving the requested visual order.
                    var entities = new List<DeleteCodes>();
                    // The position in request.ids sets each code's new position. Empty Guids and
                    // ids with no row are skipped silently, so the loaded list can be shorter than
                    // the request.
                    foreach (var id in request.ids)
                    {
                        if (id == Guid.Empty) continue;

                        var ent = BaseEntity<DeleteCodes>.Get(dbScope, id);
                        if (ent == null) continue;

                        entities.Add(ent);
                    }

                    // If none of the ids resolve, nothing is changed and success is returned.
                    if (entities.Count == 0)
                        return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>());

                    // Reuse the existing weights in the requested order; if they
                    // contain duplicates, number the rows sequentially instead.
                    var origWeights = entities
                        .Select(e => e.displayweight)
                        .OrderBy(w => w)
                        .ToList();

                    // Example: codes sent in the order A, B, C with weights 30, 10 and 20 give
                    // sorted weights 10, 20, 30, so A becomes 10, B 20 and C 30. With weights 5,
                    // 5, 9 there is a duplicate, so they become 0, 1, 2 instead. Codes not in the
                    // request keep their weights.
                    bool hadDupes = origWeights.Distinct().Count() != origWeights.Count;

                    for (int idx = 0; idx < entities.Count; idx++)
                    {
                        int want = hadDupes ? idx : origWeights[idx];
                        // Rows that already hold their target weight are not updated, which avoids
                        // needless writes.
                        if (entities[idx].displayweight == want) continue;

                        entities[idx].displayweight = want;
                        var rrSave = entities[idx].Update(dbScope);
                        // A failed update returns an error straight away, and the rows after it
                        // are not processed.
                        if (DbRRHelper.IsNotOk(rrSave))
                            return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                            {
                                IsError = true,
                                Message = DbRRHelper.GetMessage(rrSave) ?? "Reorder failed."
                            });
                    }

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: reordered {entities.Count} deletecodes by user {CurrentUser?.UserId}");

                    return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>());
                },
                typeof(ApiPosServer), false, null,
                new Func<Exception, Stream>(ex =>
                {
                    // An exception during loading or updating is logged, and the client gets a
                    // generic reorder error.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<DeleteCode_Api>
                    {
                        IsError = true,
                        Message = "Reorder failed."
                    });
                })
            );
        }
    }
}
