/*
 * Serves a paged, filtered list of menu categories as JSON. The caller is checked and logged, the
 * request options become a sort key and query filters, and then a transaction runs the list query
 * and maps each entity to its API shape. A failure at the auth step or inside the transaction
 * yields a JSON body for a null result.
 */
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using ePOS.Api;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using JalsaLix.ApiContracts;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        private static MenuCategory_Api MapMenuCategory(MenuCategories c)
        {
            // menucategory_menu_name is null when the category has no menu.
            return new MenuCategory_Api
            {
                menucategory_id = EntityHelper.GetId(c),
                menucategory_name = c.name,
                menucategory_menu_name = c.menu?.NameDisplay
            };
        }

        public Stream GetMenuCategories(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetMenuCategories);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as PagedResult_Api<MenuCategory_Api>);
            }

            // A null request falls back to default options; SortBy names an API field, which the
            // dictionary maps case-insensitively to the entity property, with name as the default.
            EntityListRequest_Api req = request ?? new EntityListRequest_Api();
            string sort = EntityListHelper.ResolveSort(req.SortBy,
                "name",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "menucategory_name", "name" } });

            return new DbScope((DbScope)null, false).RunBodyTransaction(dbScope =>
            {
                PagedResult_Api<MenuCategory_Api> result = EntityListHelper.RunList<MenuCategories, MenuCategory_Api>(
                    dbScope,
                    q =>
                    {
                        // Inactive categories are left out unless IncludeInactive is set, and
                        // Search matches anywhere in the name, so 'ink' finds 'Drinks'.
                        if (!req.IncludeInactive) q.Where(x => x.isactive);
                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            q.WhereRestrictionOn(x => x.name).IsLike(req.Search, NHibernate.Criterion.MatchMode.Anywhere);
                        }
                    },
                    sort, req.SortDesc, req.PageIndex, req.PageSize, 2000,
                    MapMenuCategory);
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: menucategories={result.Items.Count}/{result.TotalCount}", false);

                return WriteJsonResponse(result);
            },
            typeof(ApiPosServer),
            false,
            System.Data.IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(null as PagedResult_Api<MenuCategory_Api>);
            });
        }
    }
}
