/*
 * Provides list, create and update operations for label articles through the POS API. Labels are
 * Articles rows whose type is ArticleType.Label: GetLabels filters on that type, CreateLabel
 * builds new rows of it and UpdateLabel refuses an article of any other type. Each call runs the
 * POS auth check first. The two write calls also require write level, then copy the request fields
 * onto the entity inside a transaction, resolve the group and printer groups, save, and map the
 * article back through MapLabel. A failed auth check yields a null body, while write failures
 * return an EntityResult_Api with IsError and a message.
 */
using JalsaLix.ApiContracts;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        /// <summary>
        /// Converts a label article to its API shape; it reads lazy associations, so it must run
        /// while the database scope that loaded the article is still open.
        /// </summary>
        private static Label_Api MapLabel(Articles a)
        {
            // Reading the group name forces the group association to load before the mapped values
            // are built.
            _ = a.group?.name;
            InitArticleDevGroups(a);
            // label_group_id is null when the group is absent or not initialized. The printer
            // group list drops uninitialized entries and becomes an empty list when AllDevGroups
            // is null, so label_printer_group_ids is never null.
            return new Label_Api
            {
                label_id = EntityHelper.GetId(a),
                label_name = a.name,
                label_plu = a.plu,
                label_group_id = (EntityHelper.IsInit(a.group) ? (Guid?)EntityHelper.GetId(a.group) : null),
                label_group_name = EntityHelper.GetNameInit(a.group),
                label_is_open_name = a.isopenname,
                label_receiptname = a.receiptname,
                label_is_active = a.isactive,
                label_printer_group_ids = a.AllDevGroups != null
                    ? a.AllDevGroups.Where(d => EntityHelper.IsInit(d)).Select(d => EntityHelper.GetId(d)).ToList()
                    : new List<Guid>(),
                label_printer_groups_display = a.AllDevGroupsNames,
                label_kitchen_name = a.kitchenname,
                label_button_text = a.displayname,
            };
        }
        public System.IO.Stream GetLabels(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetLabels);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<PagedResult_Api<Label_Api>>(null);
            }

            var req = request ?? new EntityListRequest_Api();

            // The map translates label_name and label_plu to the name and plu columns, and name is
            // passed as the default sort.
            var sort = EntityListHelper.ResolveSort(
                req.SortBy,
                "name",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    { "label_name", "name" },
                    { "label_plu", "plu" },
                });

            // Sort direction comes straight from SortDesc, so unlike GetCashups an empty request
            // lists labels by name in ascending order; the read runs with ReadUncommitted
            // isolation.
            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                // Each Where in the filter lambda adds a further restriction, so all of them apply
                // together: label type, active only unless IncludeInactive is set, then the name
                // search.
                var page = EntityListHelper.RunList<Articles, Label_Api>(
                    dbScope,
                    (q) =>
                    {
                        q.Where(a => a.type == (int)Articles.ArticleType.Label);

                        if (!req.IncludeInactive)
                        {
                            q.Where(a => a.isactive == true);
                        }

                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            // MatchMode.Anywhere turns the search into a substring match on name,
                            // e.g. "cola" finds "Diet Cola Zero".
                            q.WhereRestrictionOn(a => a.name).IsLike(req.Search, NHibernate.Criterion.MatchMode.Anywhere);
                        }
                    },
                    sort: sort,
                    sortDesc: req.SortDesc,
                    pageIndex: req.PageIndex,
                    pageSize: req.PageSize,
                    maxPageSize: 1000,
                    map: MapLabel);

                // Logs the labels on this page against the total match count, e.g. labels=20/75.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: labels={page.Items.Count}/{page.TotalCount}", false);

                return WriteJsonResponse(page);
            },
            typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (ex) =>
            {
                // Any exception in the body is logged and answered with a null body, as for a
                // failed auth.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Label_Api>>(null);
            });
        }

        /// <summary>
        /// Creates a label article from the request and returns it mapped back from the saved
        /// entity.
        /// </summary>
        public System.IO.Stream CreateLabel(Label_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateLabel);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Label_Api>>(null);
            }

            // Write permission is checked only after auth has passed, so a read-only caller gets a
            // readable error instead of a null body.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "You do not have permission to create labels." });
            }

            // Create needs no label_id, because the id that is logged and returned is read from
            // the new entity.
            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "Request is required." });
            }

            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                // The third constructor argument is true exactly when the request carries no PLU.
                // The PLU is assigned only when one is given, so an omitted label_plu leaves
                // whatever the constructed entity holds.
                var article = new Articles(dbScope, Articles.ArticleType.Label, !request.label_plu.HasValue, true);
                if (request.label_plu.HasValue) { article.plu = request.label_plu; }
                article.name = request.label_name;
                article.isopenname = request.label_is_open_name;
                article.receiptname = request.label_receiptname;
                article.isactive = request.label_is_active;
                article.kitchenname = request.label_kitchen_name;
                article.displayname = request.label_button_text;
                // A null or Guid.Empty group id leaves the label without a group; otherwise the
                // group is loaded by id in this same scope.
                article.group = request.label_group_id != null && request.label_group_id != Guid.Empty
                    ? BaseEntity<Groups>.Get(dbScope, request.label_group_id.Value)
                    : null;
                SetArticleDevGroups(dbScope, article, request.label_printer_group_ids);

                // A failed save returns its message, or "Create failed." when it has none, and
                // skips the success log.
                var rrSave = article.Save(dbScope);
                if (DbRRHelper.IsNotOk(rrSave))
                {
                    return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrSave) ?? "Create failed." });
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created label {EntityHelper.GetId(article)} by user {CurrentUser?.UserId}", false);

                // The reply is built from the entity after Save, not echoed from the request.
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { Item = MapLabel(article) });
            },
            typeof(ApiPosServer),
            useNoCascadeFactory: false,
            exceptionBody: (ex) =>
            {
                // Exceptions return a generic error to the client, and the detail goes only to the
                // log.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "Create failed." });
            });
        }

        /// <summary>
        /// Overwrites every editable field of an existing label with the request's values. This is
        /// a full replacement rather than a patch, so fields left out of the request are cleared.
        /// </summary>
        public System.IO.Stream UpdateLabel(Label_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateLabel);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);

            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse<EntityResult_Api<Label_Api>>(null);
            }

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "You do not have permission to edit labels." });
            }

            // Unlike create, update needs a non-empty label_id to find the row it will change.
            if (request == null || request.label_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "A valid label id is required." });
            }

            return new DbScope().RunBodyTransaction((dbScope) =>
            {
                var article = BaseEntity<Articles>.Get(dbScope, request.label_id);

                // An article that exists but is not of the Label type is reported as not found, so
                // this endpoint cannot change other kinds of article.
                if (article == null || article.type != (int)Articles.ArticleType.Label)
                {
                    return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "Label not found." });
                }

                article.name = request.label_name;
                // Unlike create, the PLU is assigned even when it is null, so an update without
                // label_plu clears it.
                article.plu = request.label_plu;
                article.isopenname = request.label_is_open_name;
                article.receiptname = request.label_receiptname;
                article.isactive = request.label_is_active;
                article.kitchenname = request.label_kitchen_name;
                article.displayname = request.label_button_text;
                // Sending no group id, or Guid.Empty, removes the label's current group.
                article.group = request.label_group_id != null && request.label_group_id != Guid.Empty
                    ? BaseEntity<Groups>.Get(dbScope, request.label_group_id.Value)
                    : null;
                SetArticleDevGroups(dbScope, article, request.label_printer_group_ids);

                // The loaded entity is written with Update, where create used Save; a failure
                // returns its message, or "Update failed." when it has none.
                var rrSave = article.Update(dbScope);
                if (DbRRHelper.IsNotOk(rrSave))
                {
                    return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrSave) ?? "Update failed." });
                }

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated label {EntityHelper.GetId(article)} by user {CurrentUser?.UserId}", false);

                // The reply maps the updated entity within the same scope, so its lazy
                // associations can still load.
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { Item = MapLabel(article) });
            },
            typeof(ApiPosServer),
            useNoCascadeFactory: false,
            exceptionBody: (ex) =>
            {
                // Exceptions are logged in full and reported to the client only as "Update
                // failed.".
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Label_Api> { IsError = true, Message = "Update failed." });
            });
        }
    }
}
