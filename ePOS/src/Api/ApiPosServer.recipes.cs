/*
 * Provides the recipe list and the create, update and delete endpoints, each returning its result
 * as a JSON stream. Every endpoint first checks the caller for its own endpoint and logs the
 * outcome, and the write endpoints then require write level and a usable request before any
 * database work. Each database step runs inside RunBodyTransaction, whose exception handler logs
 * the exception and answers with a fixed failure message. MapRecipe turns an entity into the id,
 * name and description returned to callers.
 */
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using ePOS.Api;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using JalsaLix.ApiContracts;
using NHibernate.Criterion;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        /// <summary>
        /// Lists recipes by name search, sort and page under read-uncommitted isolation; no active
        /// filter is applied, so every recipe matching the search can be returned.
        /// </summary>
        public Stream GetRecipes(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetRecipes);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            // A rejected caller gets a JSON body for a null result rather than an error object.
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as PagedResult_Api<Recipe_Api>);
            }

            EntityListRequest_Api req = request ?? new EntityListRequest_Api();
            // recipe_name is mapped case-insensitively to the entity property name, which is also
            // the default sort.
            string sort = EntityListHelper.ResolveSort(req.SortBy,
                "name",
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "recipe_name", "name" } });

            return new DbScope((DbScope)null, false).RunBodyTransaction(dbScope =>
            {
                PagedResult_Api<Recipe_Api> result = EntityListHelper.RunList<Recipes, Recipe_Api>(
                    dbScope,
                    q =>
                    {
                        // Without a search term all recipes are queried; with one, the name must
                        // contain it anywhere.
                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            q.WhereRestrictionOn(x => x.name).IsLike(req.Search, NHibernate.Criterion.MatchMode.Anywhere);
                        }
                    },
                    sort, req.SortDesc, req.PageIndex, req.PageSize, 1000,
                    r => new Recipe_Api
                    {
                        recipe_id = EntityHelper.GetId(r),
                        recipe_name = r.name,
                        recipe_descr = r.descr
                    });
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: recipes={result.Items.Count}/{result.TotalCount}", false);

                return WriteJsonResponse(result);
            },
            typeof(ApiPosServer),
            false,
            System.Data.IsolationLevel.ReadUncommitted,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(null as PagedResult_Api<Recipe_Api>);
            });
        }

        /// <summary>
        /// Shared by create and update, so both reply with the same fields the list returns.
        /// </summary>
        private static Recipe_Api MapRecipe(Recipes r)
        {
            return new Recipe_Api
            {
                recipe_id = EntityHelper.GetId(r),
                recipe_name = r.name,
                recipe_descr = r.descr
            };
        }

        public Stream CreateRecipe(Recipe_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateRecipe);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as EntityResult_Api<Recipe_Api>);
            }

            // Permission is checked before the request itself, so a caller without write level
            // sees the permission message even for a null request.
            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "You do not have permission to create recipes." });
            }

            if (request == null)
            {
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "Request is required." });
            }

            // Write endpoints pass null for the isolation level, unlike the read-uncommitted list
            // queries.
            return new DbScope((DbScope)null, false).RunBodyTransaction(dbScope =>
            {
                Recipes ent = new Recipes { name = request.recipe_name, descr = request.recipe_descr };
                // Save's result decides the reply; its message is used when present, otherwise a
                // generic create failure.
                DbRR rr = ent.Save(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Create failed." });
                }
                // The log line records the new id and the acting user; when CurrentUser is null,
                // the user part is empty.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created recipe {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}", false);

                // The response is mapped from the entity after Save, so it carries whatever id the
                // entity then holds.
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { Item = MapRecipe(ent) });
            },
            typeof(ApiPosServer),
            false,
            null,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "Create failed." });
            });
        }

        public Stream UpdateRecipe(Recipe_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateRecipe);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as EntityResult_Api<Recipe_Api>);
            }

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "You do not have permission to edit recipes." });
            }

            // An empty id is rejected before any database access.
            if (request == null || request.recipe_id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "A valid recipe id is required." });
            }

            return new DbScope((DbScope)null, false).RunBodyTransaction(dbScope =>
            {
                // The recipe is loaded inside the same transaction that updates it.
                Recipes ent = Recipes.Get(dbScope, request.recipe_id);
                if (ent == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "Recipe not found." });
                }

                // Both fields are overwritten with the request values as given, so a null name or
                // description in the request is written as null.
                ent.name = request.recipe_name;
                ent.descr = request.recipe_descr;

                // Update failures show Update's message, or a generic text when it has none.
                DbRR rr = ent.Update(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Update failed." });
                }
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated recipe {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}", false);

                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { Item = MapRecipe(ent) });
            },
            typeof(ApiPosServer),
            false,
            null,
            ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "Update failed." });
            });
        }

        public Stream DeleteRecipe(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteRecipe);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth), false);
            if (RRHelper.IsNotOk(rrApiAuth))
            {
                return WriteJsonResponse(null as EntityResult_Api<Recipe_Api>);
            }

            if (!RequireWriteLevel())
            {
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "You do not have permission to delete recipes." });
            }

            if (request == null || request.Id == Guid.Empty)
            {
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "A valid recipe id is required." });
            }

            return new DbScope((DbScope)null, false).RunBodyTransaction(dbScope =>
            {
                // A recipe that cannot be found gives an empty result without IsError, so deleting
                // an unknown id reads as success to the caller.
                Recipes ent = Recipes.Get(dbScope, request.Id);
                if (ent == null)
                {
                    return WriteJsonResponse(new EntityResult_Api<Recipe_Api>());
                }
                DbRR rr = ent.Delete(dbScope);
                if (DbRRHelper.IsNotOk(rr))
                {
                    return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = DbRRHelper.GetMessage(rr) ?? "Delete failed." });
                }
                // The id is read from the entity after Delete for the log line.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted recipe {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}", false);
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api>());
            },
            typeof(ApiPosServer),
            false,
            null,
            ex =>
            {
                // Exceptions inside the transaction are logged in full, but the caller only gets
                // the fixed Delete failed message.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Recipe_Api> { IsError = true, Message = "Delete failed." });
            });
        }
    }
}
