/*
 * Create, update and delete handlers for articles, plus create and update handlers for groups, all
 * returning a JSON stream built by WriteJsonResponse. Every public handler runs the same sequence.
 * It checks the caller for its endpoint with CheckUser and logs the result, checks
 * RequireWriteLevel, and validates the request. Only then does it open a DbScope and run a body
 * delegate that builds or loads the entity, copies the request fields, saves and logs. MapGroup
 * turns a saved group into the response, and ApplyGroupEditableExtra lets both group handlers copy
 * the extended fields only when the request asks for it.
 */
using DataDb;
using DataDb.Api;
using JalsaLix.ApiContracts;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.IO;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        /// <summary>
        /// Validation happens in a fixed order: authentication, write level, a non-null request,
        /// then group and department resolution inside the scope. Any failure returns before an
        /// entity is saved.
        /// </summary>
        public Stream CreateArticle(Article_Api request)
        {
            // The text of this auth result prefixes every later log line of the call, so the In
            // and Out entries of one request can be matched.
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateArticle);
            OnApiLog("In: " + rrApiAuth.GetText(), false, null);
            if (rrApiAuth.IsNotOk()) {
                // A failed authentication writes a null result, not an error object with a
                // message.
                return WriteJsonResponse((EntityResult_Api<Article_Api>)null);
            }
            // Only runs after authentication succeeded, so CurrentUser-based permission checks see
            // an authenticated caller.
            if (!RequireWriteLevel()) {
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "You do not have permission to create articles." });
            }
            if (request == null) {
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "Request is required." });
            }
            // The body delegate's return value is the response. If the body throws, the second
            // delegate logs the full exception and returns only a generic message, so exception
            // details reach the log but not the client.
            return new DbScope(null, false).RunBodyTransaction(delegate (DbScope dbScope) {
                Groups groups;
                Departments departments;
                string text;
                // On failure ResolveGroupDept puts a message in text, and that message is sent to
                // the client as is.
                if (!ResolveGroupDept(dbScope, request, out groups, out departments, out text))
                {
                    return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = text });
                }
                // Every core field is copied straight from the request with no defaults filled in,
                // so a value the client leaves out is stored as whatever the request object holds
                // for it.
                Articles articles = new Articles
                {
                    name = request.article_name,
                    displayname = request.article_display_name,
                    barcode = request.article_barcode,
                    plu = request.article_plu,
                    isactive = request.article_is_active,
                    isstock = request.article_is_stock,
                    displayweight = request.article_display_weight,
                    group = groups,
                    department = departments,
                };
                // Prices and extended fields are applied after group and department are set and
                // before Save, so a single Save stores them with the article.
                ApplyArticlePrices(dbScope, articles, request.article_prices);
                ApplyArticleEditableExtra(dbScope, articles, request);

                // When Save fails, its own message is returned, with "Create failed." used only
                // when that message is null.
                DbRR val = articles.Save(dbScope, false, null);
                if (val.IsNotOk())
                {
                    OnApiLog($"Out: {rrApiAuth.GetText()}: create FAILED ({val.GetResult()}): {val.GetMessage()}", false, null);
                    return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = val.GetMessage() ?? "Create failed." });
                }
                // The id is read after Save. If CurrentUser is null the user part of the log line
                // is empty rather than failing.
                OnApiLog($"Out: {rrApiAuth.GetText()}: created article {articles.GetId()} by user {CurrentUser?.UserId}", false, null);
                // The response is mapped from the saved entity, not echoed from the request.
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { Item = MapArticle(articles) });
            }, typeof(ApiPosServer), false, null, delegate (Exception ex) {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "Create failed." });
            }, Array.Empty<Action>());
        }

        /// <summary>
        /// Update overwrites all core fields from the request, so a client must send the full
        /// article. For example, a request with only a new name would also write its empty barcode
        /// and PLU.
        /// </summary>
        public Stream UpdateArticle(Article_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateArticle);
            OnApiLog("In: " + rrApiAuth.GetText(), false, null);
            if (rrApiAuth.IsNotOk()) {
                return WriteJsonResponse((EntityResult_Api<Article_Api>)null);
            }
            if (!RequireWriteLevel()) {
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "You do not have permission to edit articles." });
            }
            // A missing or Guid.Empty id is rejected before any database scope is opened.
            if (request == null || request.article_id == Guid.Empty) {
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "A valid article id is required." });
            }
            return new DbScope(null, false).RunBodyTransaction(delegate (DbScope dbScope) {
                // The article is loaded together with its prices relation, so existing prices are
                // present when ApplyArticlePrices runs on it.
                Articles articles = BaseEntity<Articles>.Get(dbScope, request.article_id, new string[1] { "prices" });
                // The existence check comes before group and department resolution, so an unknown
                // id always reports "Article not found.".
                if (articles == null) {
                    return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "Article not found." });
                }
                Groups groups;
                Departments departments;
                string text;
                if (!ResolveGroupDept(dbScope, request, out groups, out departments, out text))
                {
                    return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = text });
                }
                articles.name = request.article_name;
                articles.displayname = request.article_display_name;
                articles.barcode = request.article_barcode;
                articles.plu = request.article_plu;
                articles.isactive = request.article_is_active;
                articles.isstock = request.article_is_stock;
                articles.displayweight = request.article_display_weight;
                articles.group = groups;
                articles.department = departments;

                ApplyArticlePrices(dbScope, articles, request.article_prices);
                ApplyArticleEditableExtra(dbScope, articles, request);

                // Update is called with both flags false, matching the false flags passed to Save
                // in CreateArticle.
                DbRR val = articles.Update(dbScope, false, false);
                if (val.IsNotOk())
                {
                    OnApiLog(string.Format("Out: {0}: update {1} FAILED ({2}): {3}", rrApiAuth.GetText(), articles.GetId(), val.GetResult(), val.GetMessage()), false, null);
                    return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = val.GetMessage() ?? "Update failed." });
                }
                OnApiLog($"Out: {rrApiAuth.GetText()}: updated article {articles.GetId()} by user {CurrentUser?.UserId}", false, null);
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { Item = MapArticle(articles) });
            }, typeof(ApiPosServer), false, null, delegate (Exception ex) {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "Update failed." });
            }, Array.Empty<Action>());
        }

        /// <summary>
        /// An id that matches no article counts as success: an empty result without IsError is
        /// returned, so repeating a delete reports success each time.
        /// </summary>
        public Stream DeleteArticle(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteArticle);
            OnApiLog("In: " + rrApiAuth.GetText(), false, null);
            if (rrApiAuth.IsNotOk()) {
                return WriteJsonResponse((EntityResult_Api<Article_Api>)null);
            }
            if (!RequireWriteLevel()) {
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "You do not have permission to delete articles." });
            }
            if (request == null || request.Id == Guid.Empty) {
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "A valid article id is required." });
            }
            return new DbScope(null, false).RunBodyTransaction(delegate (DbScope dbScope) {
                // The article is loaded with no related data, since only its identity is needed
                // for Delete.
                Articles articles = BaseEntity<Articles>.Get(dbScope, request.Id, Array.Empty<string>());
                if (articles == null) {
                    return WriteJsonResponse(new EntityResult_Api<Article_Api>());
                }
                DbRR val = articles.Delete(dbScope, false);
                if (val.IsNotOk())
                {
                    OnApiLog(string.Format("Out: {0}: delete {1} FAILED ({2}): {3}", rrApiAuth.GetText(), articles.GetId(), val.GetResult(), val.GetMessage()), false, null);
                    return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = val.GetMessage() ?? "Delete failed." });
                }
                OnApiLog($"Out: {rrApiAuth.GetText()}: deleted article {articles.GetId()} by user {CurrentUser?.UserId}", false, null);
                // Success returns an empty result with no Item, the same shape as the not-found
                // case above.
                return WriteJsonResponse(new EntityResult_Api<Article_Api>());
            }, typeof(ApiPosServer), false, null, delegate (Exception ex) {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Article_Api> { IsError = true, Message = "Delete failed." });
            }, Array.Empty<Action>());
        }

        /// <summary>
        /// Copies every mapped group field into the API shape. Some names change on the way:
        /// isprint becomes group_receipt_print and onlyreceipttype becomes
        /// group_restricted_order_type. g must not be null.
        /// </summary>
        private static Group_Api MapGroup(Groups g)
        {
            return new Group_Api
            {
                group_id = g.GetId(),
                group_name = g.name,
                group_nr = g.nr,
                group_type = g.type,
                group_display_weight = g.displayweight,
                group_descr = g.descr,
                group_consolidate = g.isconsolidate,
                group_block_discount = g.blockdiscount,
                group_alcohol = g.isalcohol,
                group_kitchen_print = g.iskitchenprint,
                group_receipt_print = g.isprint,
                group_display_print = g.isdisplayprint,
                group_loyalty_code = g.loyaltycode,
                group_restricted_order_type = g.onlyreceipttype,
            };
        }

        /// <summary>
        /// The extended fields are copied only when group_apply_extended is true. When it is false
        /// they are left as they are: a new group keeps the entity's defaults, and an updated group
        /// keeps its stored values even if the request carries other ones.
        /// </summary>
        private static void ApplyGroupEditableExtra(Groups ent, Group_Api req)
        {
            // For example, an update with group_apply_extended false and group_alcohol true leaves
            // isalcohol unchanged.
            if (!req.group_apply_extended)
            {
                return;
            }
            ent.descr = req.group_descr;
            ent.isconsolidate = req.group_consolidate;
            ent.blockdiscount = req.group_block_discount;
            ent.isalcohol = req.group_alcohol;
            ent.iskitchenprint = req.group_kitchen_print;
            ent.isprint = req.group_receipt_print;
            ent.isdisplayprint = req.group_display_print;
            ent.loyaltycode = req.group_loyalty_code;
            ent.onlyreceipttype = req.group_restricted_order_type;
        }

        /// <summary>
        /// Same flow as CreateArticle, but with no group or department lookup and no price
        /// handling. Name, number and display weight are always set from the request.
        /// </summary>
        public Stream CreateGroup(Group_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateGroup);
            OnApiLog("In: " + rrApiAuth.GetText(), false, null);
            if (rrApiAuth.IsNotOk()) {
                return WriteJsonResponse((EntityResult_Api<Group_Api>)null);
            }
            if (!RequireWriteLevel()) {
                return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = "You do not have permission to create groups." });
            }
            if (request == null) {
                return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = "Request is required." });
            }
            return new DbScope(null, false).RunBodyTransaction(delegate (DbScope dbScope) {
                // Only the core fields go into the initializer; the extended ones follow through
                // ApplyGroupEditableExtra so the flag decides them.
                Groups obj = new Groups
                {
                    name = request.group_name,
                    nr = request.group_nr,
                    displayweight = request.group_display_weight,
                };
                ApplyGroupEditableExtra(obj, request);
                DbRR val = obj.Save(dbScope, false, null);
                if (val.IsNotOk())
                {
                    // The log includes the DbRR result code and message, while the client receives
                    // only the message.
                    OnApiLog($"Out: {rrApiAuth.GetText()}: create group FAILED ({val.GetResult()}): {val.GetMessage()}", false, null);
                    return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = val.GetMessage() ?? "Create failed." });
                }
                OnApiLog($"Out: {rrApiAuth.GetText()}: created group {obj.GetId()} by user {CurrentUser?.UserId}", false, null);
                return WriteJsonResponse(new EntityResult_Api<Group_Api> { Item = MapGroup(obj) });
            }, typeof(ApiPosServer), false, null, delegate (Exception ex) {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = "Create failed." });
            }, Array.Empty<Action>());
        }

        /// <summary>
        /// Core fields are always overwritten from the request, and extended fields only when
        /// group_apply_extended is set, so a partial update is possible only for the extended part.
        /// </summary>
        public Stream UpdateGroup(Group_Api request)
        {
            RR rrApiAuth = CheckUser(System.ServiceModel.OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateGroup);
            OnApiLog("In: " + rrApiAuth.GetText(), false, null);
            if (rrApiAuth.IsNotOk()) {
                return WriteJsonResponse((EntityResult_Api<Group_Api>)null);
            }
            if (!RequireWriteLevel()) {
                return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = "You do not have permission to edit groups." });
            }
            // Like UpdateArticle, the id check happens before the scope, so an empty id never
            // reaches the database.
            if (request == null || request.group_id == Guid.Empty) {
                return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = "A valid group id is required." });
            }
            return new DbScope(null, false).RunBodyTransaction(delegate (DbScope dbScope) {
                // The group is loaded without relations, since only its own columns are edited
                // here.
                Groups groups = BaseEntity<Groups>.Get(dbScope, request.group_id, Array.Empty<string>());
                if (groups == null) {
                    return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = "Group not found." });
                }
                groups.name = request.group_name;
                groups.nr = request.group_nr;
                groups.displayweight = request.group_display_weight;
                ApplyGroupEditableExtra(groups, request);

                // Groups.Update takes two arguments here, unlike the three-argument call used for
                // articles.
                DbRR val = groups.Update(dbScope, false);
                if (val.IsNotOk())
                {
                    OnApiLog(string.Format("Out: {0}: update group {1} FAILED ({2}): {3}", rrApiAuth.GetText(), groups.GetId(), val.GetResult(), val.GetMessage()), false, null);
                    return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = val.GetMessage() ?? "Update failed." });
                }
                OnApiLog($"Out: {rrApiAuth.GetText()}: updated group {groups.GetId()} by user {CurrentUser?.UserId}", false, null);
                // The response is mapped from the updated entity, so unchanged extended fields
                // come back with their stored values.
                return WriteJsonResponse(new EntityResult_Api<Group_Api> { Item = MapGroup(groups) });
            }, typeof(ApiPosServer), false, null, delegate (Exception ex) {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Group_Api> { IsError = true, Message = "Update failed." });
            }, Array.Empty<Action>());
        }
    }
}
