/*
 * Serves the point-of-sale API endpoints that list gratuities and create, update, delete and
 * reorder discounts. Each endpoint first authenticates the caller through CheckUser and logs the
 * request. Write endpoints also require RequireWriteLevel before touching the database. The
 * database work runs inside a DbScope transaction whose last callback logs any thrown exception
 * and turns it into a generic JSON result. Create and update share ApplyDiscountEditable and
 * ResolveSecProfile, so both paths copy the same fields, and the changed entity is sent back
 * through MapDiscount.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalsaLix.ApiContracts;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        /// <summary>
        /// Returns a paged, sortable and searchable list of gratuities. A failed authentication
        /// yields a JSON body built from null rather than an error message.
        /// </summary>
        public Stream GetGratuities(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS,
                ApiEndpoints.GetGratuities);

            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<PagedResult_Api<Gratuity_Api>>(null);
            }

            // A missing body is treated as a default request, so the list still works when no
            // parameters are sent.
            var req = request ?? new EntityListRequest_Api();
            // Client sort keys are mapped case-insensitively onto entity property names, with
            // displayweight passed as the default. For example, a SortBy of "GRATUITY_NAME"
            // matches the "gratuity_name" key and maps to "name".
            var sort = EntityListHelper.ResolveSort(req.SortBy, "displayweight", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "gratuity_name", "name" },
                { "gratuity_display_weight", "displayweight" },
            });

            // This read-only listing runs with ReadUncommitted isolation, so it may see rows that
            // other transactions have not yet committed. The write endpoints below pass null here
            // instead.
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var result = EntityListHelper.RunList<Gratuities, Gratuity_Api>(
                    dbScope,
                    q =>
                    {
                        // Inactive gratuities are filtered out unless the caller asks for them.
                        if (!req.IncludeInactive)
                        {
                            q.Where(x => x.isactive);
                        }

                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            // Search is a substring match anywhere in the name, not only at its
                            // start.
                            q.WhereRestrictionOn(x => x.name).IsLike(req.Search, NHibernate.Criterion.MatchMode.Anywhere);
                        }
                    },
                    sort,
                    req.SortDesc,
                    req.PageIndex,
                    req.PageSize,
                    1000,
                    MapGratuity);

                // Logs the items on this page against the full match count, for example 20/57 for
                // a first page of 20 out of 57 matches.
                OnApiLog(string.Format("Out: {0}: gratuities={1}/{2}", RRHelper.GetText(rrApiAuth), result.Items.Count, result.TotalCount));

                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, System.Data.IsolationLevel.ReadUncommitted, ex =>
            {
                OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Gratuity_Api>>(null);
            });
        }

        /// <summary>
        /// Copies every editable field from the request onto the entity, so an update replaces all
        /// of them. A field left out of the request overwrites the stored value with that field's
        /// default. The id and displayweight are not touched here, which leaves ordering to
        /// ReorderDiscounts.
        /// </summary>
        static void ApplyDiscountEditable(Discounts ent, Discount_Api req, SecProfiles secprofile)
        {
            ent.name                   = req.discount_name;
            ent.descr                  = req.discount_descr;
            ent.receiptname            = req.discount_receiptname;
            ent.type                   = req.discount_type;
            ent.value                  = req.discount_value;
            ent.minvalue               = req.discount_minvalue;
            ent.maxvalue               = req.discount_maxvalue;
            ent.isitems                = req.discount_is_items;
            ent.isreceipt              = req.discount_is_receipt;
            ent.iscomment              = req.discount_is_comment;
            ent.isprintcomment         = req.discount_is_print_comment;
            ent.isprintname            = req.discount_is_print_name;
            ent.isaskcustomer          = req.discount_is_ask_customer;
            ent.iscustomerrequired     = req.discount_is_customer_required;
            ent.vipcard                = req.discount_vipcard;
            ent.vipcard_required       = req.discount_vipcard_required;
            ent.isactive               = req.discount_is_active;
            // The profile is assigned even when it is null, which clears any existing link.
            ent.secprofile             = secprofile;
        }

        /// <summary>
        /// Treats an absent id and Guid.Empty alike as no security profile, and returns null
        /// without querying.
        /// </summary>
        static SecProfiles ResolveSecProfile(DbScope dbScope, Guid? id)
        {
            if(!id.HasValue || id.Value == Guid.Empty)
            {
                return null;
            }

            return SecProfiles.Get(dbScope, id.Value);
        }

        public Stream CreateDiscount(Discount_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS,
                ApiEndpoints.CreateDiscount);

            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Discount_Api>>(null);
            }

            // Write permission is checked only after authentication succeeds. These failures
            // return a readable message, unlike the null body sent on an authentication failure.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "You do not have permission to create discounts." });
            }

            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "Request is required." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var ent = new Discounts(dbScope, true);
                // The security profile is looked up in the same scope before the fields are
                // copied, so a null or empty profile id creates the discount without one.
                ApplyDiscountEditable(ent, request, ResolveSecProfile(dbScope, request.discount_secprofile_id));

                DbRR rrSave = ent.Save(dbScope);

                // When the save reports failure, its own message is preferred, and "Create
                // failed." is used only if it has none.
                if (DbRRHelper.IsNotOk(rrSave))
                {
                    return WriteJsonResponse(new EntityResult_Api<Discount_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rrSave) ?? "Create failed."
                    });
                }

                OnApiLog(string.Format("Out: {0}: created discount {1} by user {2}", RRHelper.GetText(rrApiAuth), ent.GetId(), CurrentUser?.UserId));

                // The saved entity is mapped back, so the client gets the discount as it was
                // stored.
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { Item = MapDiscount(ent) });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "Create failed." });
            });
        }

        /// <summary>
        /// Updates an existing discount found by discount_id. A Guid.Empty id counts as missing and
        /// is rejected before any database work.
        /// </summary>
        public Stream UpdateDiscount(Discount_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS,
                ApiEndpoints.UpdateDiscount);

            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Discount_Api>>(null);
            }

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "You do not have permission to edit discounts." });
            }

            if (request == null || request.discount_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "A valid discount id is required." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var ent = Discounts.Get(dbScope, request.discount_id);

                // An unknown id is an error here, whereas DeleteDiscount treats an unknown id as
                // success.
                if (ent == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "Discount not found." });
                }

                ApplyDiscountEditable(ent, request, ResolveSecProfile(dbScope, request.discount_secprofile_id));

                // Update is used rather than Save because the entity was loaded from the database.
                DbRR rrUpd = ent.Update(dbScope);

                if (DbRRHelper.IsNotOk(rrUpd))
                {
                    return WriteJsonResponse(new EntityResult_Api<Discount_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rrUpd) ?? "Update failed."
                    });
                }

                OnApiLog(string.Format("Out: {0}: updated discount {1} by user {2}", RRHelper.GetText(rrApiAuth), ent.GetId(), CurrentUser?.UserId));

                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { Item = MapDiscount(ent) });
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "Update failed." });
            });
        }

        /// <summary>
        /// Deletes a discount by id after the same authentication and permission checks as the
        /// other write endpoints.
        /// </summary>
        public Stream DeleteDiscount(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS,
                ApiEndpoints.DeleteDiscount);

            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Discount_Api>>(null);
            }

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "You do not have permission to delete discounts." });
            }

            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "A valid discount id is required." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var ent = Discounts.Get(dbScope, request.Id);

                // A discount that does not exist returns an empty result with no error. Repeating
                // a delete of the same id therefore reports success.
                if (ent == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<Discount_Api>());
                }

                DbRR rrDel = ent.Delete(dbScope);

                if (DbRRHelper.IsNotOk(rrDel))
                {
                    return WriteJsonResponse(new EntityResult_Api<Discount_Api>
                    {
                        IsError = true,
                        Message = DbRRHelper.GetMessage(rrDel) ?? "Delete failed."
                    });
                }

                OnApiLog(string.Format("Out: {0}: deleted discount {1} by user {2}", RRHelper.GetText(rrApiAuth), ent.GetId(), CurrentUser?.UserId));

                return WriteJsonResponse(new EntityResult_Api<Discount_Api>());
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "Delete failed." });
            });
        }

        /// <summary>
        /// Puts discounts in the order of request.ids by reassigning their display weights.
        /// </summary>
        public Stream ReorderDiscounts(EntityReorderRequest_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS,
                ApiEndpoints.ReorderDiscounts);

            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Discount_Api>>(null);
            }

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "You do not have permission to reorder discounts." });
            }

            // A null request, a null id list and an empty id list are all rejected before a
            // transaction is opened.
            if (request?.ids == null || request.ids.Count == 0)
            {
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "No discounts to reorder." });
            }

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                var entities = new List<Discounts>();

                // Empty ids and ids with no matching discount are skipped. The remaining list
                // keeps the request order but may be shorter.
                foreach (Guid id in request.ids)
                {
                    if (id == Guid.Empty)
                    {
                        continue;
                    }

                    Discounts e = Discounts.Get(dbScope, id);
                    if (e != null)
                    {
                        entities.Add(e);
                    }
                }

                // If no id matched a discount, the call succeeds without making changes.
                if (entities.Count == 0)
                {
                    return WriteJsonResponse(new EntityResult_Api<Discount_Api>());
                }

                // The existing weights are sorted and handed out in request order, so the set of
                // weights stays the same. For example, ids A, B, C with weights 30, 10, 20 become
                // A=10, B=20, C=30.
                var weights = entities.Select(e => e.displayweight).OrderBy(w => w).ToList();
                // When two weights are equal, reusing them would leave those entries tied. Instead
                // the weights are renumbered from zero: 5, 5, 7 become 0, 1, 2.
                bool dupes = weights.Distinct().Count() != weights.Count;

                for (int i = 0; i < entities.Count; i++)
                {
                    int newWeight = dupes ? i : weights[i];
                    // Entities already at their target weight are not updated, which avoids a
                    // needless write.
                    if (entities[i].displayweight == newWeight)
                    {
                        continue;
                    }

                    entities[i].displayweight = newWeight;

                    DbRR rrUpd = entities[i].Update(dbScope);

                    // The first failed update stops the loop and returns its message. Updates
                    // issued earlier in this loop were already sent within the same scope.
                    if (DbRRHelper.IsNotOk(rrUpd))
                    {
                        return WriteJsonResponse(new EntityResult_Api<Discount_Api>
                        {
                            IsError = true,
                            Message = DbRRHelper.GetMessage(rrUpd) ?? "Reorder failed."
                        });
                    }
                }

                // The logged count is the number of discounts matched, not the number whose weight
                // changed.
                OnApiLog(string.Format("Out: {0}: reordered {1} discounts by user {2}", RRHelper.GetText(rrApiAuth), entities.Count, CurrentUser?.UserId));

                return WriteJsonResponse(new EntityResult_Api<Discount_Api>());
            }, typeof(ApiPosServer), false, null, ex =>
            {
                OnApiLogEx(string.Format("In: {0}: {1}", RRHelper.GetText(rrApiAuth), ex), typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Discount_Api> { IsError = true, Message = "Reorder failed." });
            });
        }
    }
}
