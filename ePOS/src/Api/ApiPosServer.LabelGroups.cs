/*
 * Lists label groups, which are Groups rows of type Label, as paged JSON for the POS API, and
 * holds the mapping between Groups and LabelGroup_Api in both directions. GetLabelGroups checks
 * the caller and builds the query filter and sort. It then hands them to EntityListHelper.RunList,
 * with MapLabelGroup turning each row into its API shape.
 */
using DataDb.Api;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Criterion.Lambda;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using static StandardDataDb.Entities.Groups;

namespace ePOS.Api
{
    internal partial class ApiPosServer : IAPIv1
    {
        /// <summary>
        /// The three flags islabelreport, islabelpopup and islabelrequired map one to one onto
        /// their API names.
        /// </summary>
        private static LabelGroup_Api MapLabelGroup(Groups g)
        {
            return new LabelGroup_Api
            {
                labelgroup_id = g.GetId(),
                labelgroup_name = g.name,
                labelgroup_nr = g.nr,
                labelgroup_descr = g.descr,
                labelgroup_show_report_section = g.islabelreport,
                labelgroup_show_popup_for_new = g.islabelpopup,
                labelgroup_required = g.islabelrequired
            };
        }

        /// <summary>
        /// Copies the six editable fields from a request onto an entity as given, with no checks.
        /// The id is not touched, so the caller decides which entity is changed.
        /// </summary>
        private static void ApplyLabelGroupEditable(Groups ent, LabelGroup_Api req)
        {
            ent.name = req.labelgroup_name;
            ent.nr = req.labelgroup_nr;
            ent.descr = req.labelgroup_descr;
            ent.islabelreport = req.labelgroup_show_report_section;
            ent.islabelpopup = req.labelgroup_show_popup_for_new;
            ent.islabelrequired = req.labelgroup_required;
        }

        public Stream GetLabelGroups(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetLabelGroups);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<PagedResult_Api<LabelGroup_Api>>(null);

            var req = request ?? new EntityListRequest_Api();
            // The API sort keys labelgroup_name and labelgroup_nr are matched case-insensitively
            // and map to the name and nr columns. name is the default sort.
            var sort = EntityListHelper.ResolveSort(req.SortBy, nameof(Groups.name), new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { nameof(LabelGroup_Api.labelgroup_name), nameof(Groups.name) },
                { nameof(LabelGroup_Api.labelgroup_nr), nameof(Groups.nr) }
            });

            // Runs under ReadUncommitted. On an exception the reply is a JSON null body, the same
            // as for an auth failure.
            return (new DbScope(null)).RunBodyTransaction<Stream>(dbScope =>
            {
                var paged = EntityListHelper.RunList<Groups, LabelGroup_Api>(
                    dbScope,
                    q =>
                    {
                        // Unlike kitchen notes, there is no active filter here. A non-blank Search
                        // keeps names that contain the text anywhere.
                        q.Where(g => g.type == (int)GroupType.Label);
                        if (!string.IsNullOrWhiteSpace(req.Search))
                            q.WhereRestrictionOn(g => g.name).IsLike(req.Search, MatchMode.Anywhere);
                    },
                    sort,
                    req.SortDesc,
                    req.PageIndex,
                    req.PageSize,
                    maxPageSize: 1000,
                    MapLabelGroup);

                OnApiLog($"Out: {rrApiAuth.GetText()}: labelgroups={paged.Items.Count}/{paged.TotalCount}");
                return WriteJsonResponse(paged);
            },
            typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<LabelGroup_Api>>(null);
            }
            );
        }
    }
}
