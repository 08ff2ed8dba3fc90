/*
 * Exposes API endpoints that edit and delete security profiles, read and assign the security
 * profile behind each permission key, and list price levels, with each response written as a JSON
 * stream. Every endpoint follows the same path: CheckUser authorises the caller for its own
 * endpoint, the result is logged, the write and permission endpoints also require
 * RequireDebugReadLevel, and input is validated before any database work starts. Database work
 * runs inside a new DbScope through RunBodyTransaction, and its last lambda logs the exception and
 * returns a generic failure response. Two static mappers turn PriceLevels records into
 * PriceLevel_Api: a short form for lists and a full form carrying every option.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using DataDb.Api;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        // ==================== PROFILE WRITE ====================

        public Stream UpdateSecProfile(SecProfile_Api request)
        {
            // Authorisation is checked against the POS group and this specific endpoint, and the
            // result is logged before it is tested, so refused calls leave a log line too.
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateSecProfile);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            // A failed CheckUser returns a null payload rather than an error message, so the
            // caller gets no reason text.
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<SecProfile_Api>>(null);
            // Passing CheckUser is not enough to edit profiles; RequireDebugReadLevel must also
            // succeed, and failing it returns an explicit error message.
            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                {
                    IsError = true, Message = "You do not have permission to edit security profiles."
                });

            // All validation happens before the transaction is opened, so bad input never touches
            // the database; an empty Guid counts as missing just like a null request.
            if (request == null || request.secprofile_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                    { IsError = true, Message = "A valid security profile id is required." });
            if (string.IsNullOrWhiteSpace(request.secprofile_name))
                return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                    { IsError = true, Message = "Name cannot be empty!" });
            // Zero is an accepted level; only values below zero are refused.
            if (request.secprofile_display_weight < 0)
                return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                    { IsError = true, Message = "Level cannot be negative!" });

            return new DbScope().RunBodyTransaction(
                (dbScope) =>
                {
                    // The record is loaded inside the transaction, so the edit is applied to the
                    // stored row rather than to an object built from the request.
                    var rec = SecProfiles.Get(dbScope, request.secprofile_id);
                    if (rec == null)
                        return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                            { IsError = true, Message = "Security profile not found." });

                    // The request is applied to the loaded record before Update, so only what
                    // ApplySecProfileEditable sets can change through this endpoint.
                    ApplySecProfileEditable(rec, request);

                    // A failed update comes back as a result value, not an exception, so it is
                    // turned into an error response here; if the result carries no message,
                    // "Update failed." is used.
                    var drr = rec.Update(dbScope, false);
                    if (DbRRHelper.IsNotOk(drr))
                        return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                            { IsError = true, Message = DbRRHelper.GetMessage(drr) ?? "Update failed." });

                    // The success log names the profile id and the acting user; the
                    // null-conditional means a missing CurrentUser logs an empty user rather than
                    // throwing.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated secprofile {EntityHelper.GetId(rec)} by user {CurrentUser?.UserId}");

                    // The response echoes the record as it stands after the update, mapped through
                    // MapSecProfile, so the client sees the stored values.
                    return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                        { Item = MapSecProfile(rec) });
                },
                typeof(ApiPosServer), false, null,
                ex =>
                {
                    // Unexpected exceptions are logged in full but the client only receives a
                    // generic message.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                        { IsError = true, Message = "Update failed." });
                }
            );
        }

        /// <summary>
        /// Deletes a security profile by id, with the same authorisation, permission and id checks
        /// as the update endpoint, and refuses to delete a profile that is still in use.
        /// </summary>
        public Stream DeleteSecProfile(EntityDeleteRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteSecProfile);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<SecProfile_Api>>(null);
            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                {
                    IsError = true, Message = "You do not have permission to delete security profiles."
                });

            // The delete request carries only an id, and an empty Guid is refused before any
            // database work.
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                    { IsError = true, Message = "A valid security profile id is required." });

            return new DbScope().RunBodyTransaction(
                (dbScope) =>
                {
                    // A record that does not exist counts as already deleted, so repeating a
                    // delete for the same id returns success each time.
                    var rec = SecProfiles.Get(dbScope, request.Id);
                    if (rec == null)
                        return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>()); // already gone -> success

                    // IsEmpty must report the profile as unused; otherwise the delete is refused
                    // and the record is left unchanged.
                    if (!SecProfiles.IsEmpty(dbScope, rec))
                        return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                        {
                            IsError = true,
                            Message = "This profile is assigned to one or more users. Reassign them before deleting."
                        });

                    // Delete failures reported through the result value get their message passed
                    // on, falling back to "Delete failed." when none is given.
                    var drr = rec.Delete(dbScope);
                    if (DbRRHelper.IsNotOk(drr))
                        return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                            { IsError = true, Message = DbRRHelper.GetMessage(drr) ?? "Delete failed." });

                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted secprofile {EntityHelper.GetId(rec)} by user {CurrentUser?.UserId}");

                    return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>());
                },
                typeof(ApiPosServer), false, null,
                ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<SecProfile_Api>
                        { IsError = true, Message = "Delete failed." });
                }
            );
        }

        // ==================== PERMISSIONS ====================

        public Stream GetPermissions(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetPermissions);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            // Unlike the write endpoints, both a failed CheckUser and a failed
            // RequireDebugReadLevel return a null payload here, with no message.
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<PagedResult_Api<Permission_Api>>(null);
            if (!RequireDebugReadLevel()) return WriteJsonResponse<PagedResult_Api<Permission_Api>>(null);

            try
            {
                // One row is built per PermissionCatalog entry, so the list always has exactly as
                // many rows as the catalog, whether or not a profile is assigned.
                var items = PermissionCatalog
                    .Select(p =>
                    {
                        // The profile is read through the cached settings lookup; when the
                        // returned value is not initialised, secprofile_id is null and the name
                        // comes from GetNameInit on that value.
                        var sp = AppSetts.GetCachedSecProfile(p.Key, null, null, null);
                        return new Permission_Api
                        {
                            permission_key = p.Key,
                            permission_label = p.Label,
                            permission_section = p.Section,
                            secprofile_id = EntityHelper.IsInit(sp) ? EntityHelper.GetId(sp) : (Guid?)null,
                            secprofile_name = EntityHelper.GetNameInit(sp),
                        };
                    })
                    .ToList();

                // The whole catalog is returned as one page: PageIndex is 0 and PageSize equals
                // the item count, so an empty catalog gives a page size of 0.
                var result = new PagedResult_Api<Permission_Api>();
                result.Items = items;
                result.TotalCount = items.Count;
                result.PageIndex = 0;
                result.PageSize = items.Count;

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: permissions={items.Count}");

                return WriteJsonResponse(result);
            }
            catch (Exception exApi)
            {
                // Any exception while building the list is logged and answered with a null
                // payload, like the authorisation failures.
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {exApi}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Permission_Api>>(null);
            }
        }

        /// <summary>
        /// Assigns a security profile to each permission key in the request, inside one
        /// transaction, skipping entries that cannot be matched to a catalog key.
        /// </summary>
        public Stream UpdatePermissions(PermissionsUpdateRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdatePermissions);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<EntityResult_Api<Permission_Api>>(null);
            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<Permission_Api>
                {
                    IsError = true, Message = "You do not have permission to manage permission settings."
                });

            // Both a null request and a null items list are refused; an empty list passes and
            // returns success without changing anything.
            if (request?.items == null)
                return WriteJsonResponse(new EntityResult_Api<Permission_Api>
                    { IsError = true, Message = "Request is required." });

            // Keys are matched with ordinal comparison, so a key that differs from the catalog
            // only in letter case is treated as unknown and skipped.
            var validKeys = new HashSet<string>(PermissionCatalog.Select(p => p.Key), StringComparer.Ordinal);

            return new DbScope().RunBodyTransaction(
                (dbScope) =>
                {
                    foreach (var item in request.items)
                    {
                        // Null entries and blank keys are skipped silently instead of failing the
                        // request.
                        if (item == null || string.IsNullOrWhiteSpace(item.permission_key)) continue;
                        if (!validKeys.Contains(item.permission_key)) continue; // ignore unknown keys

                        // A null or empty profile id clears the assignment: the setting is stored
                        // with no profile. An id that matches no record fails the whole request.
                        SecProfiles sp = (item.secprofile_id != null && item.secprofile_id != Guid.Empty)
                            ? SecProfiles.Get(dbScope, item.secprofile_id.Value)
                            : null;
                        // Throwing instead of returning stops the loop at this item and hands
                        // control to the failure lambda, which answers "Apply failed."; items
                        // earlier in the loop have already been passed to SetSecProfile.
                        if (sp == null && item.secprofile_id != null && item.secprofile_id != Guid.Empty)
                            throw new InvalidOperationException($"Security profile {item.secprofile_id} not found.");
                        // sp is null when the request asked to clear the assignment, so the same
                        // call both sets and clears.
                        AppSetts.SetSecProfile(dbScope, item.permission_key, sp, null, null, null);
                    }

                    // The logged count is of items received, including any that were skipped
                    // above.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: applied {request.items.Count} permission(s) by user {CurrentUser?.UserId}");

                    return WriteJsonResponse(new EntityResult_Api<Permission_Api>());
                },
                typeof(ApiPosServer), false, null,
                ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<Permission_Api>
                        { IsError = true, Message = "Apply failed." });
                }
            );
        }

        // ==================== PRICE LEVELS (read) ====================

        private static PriceLevel_Api MapPriceLevel(PriceLevels p)
        {
            // Short mapping used for lists: identity, type, description, active flag, weight and
            // colour, without parent, system or option fields.
            return new PriceLevel_Api
            {
                pricelevel_id = EntityHelper.GetId(p),
                pricelevel_name = p.name,
                pricelevel_type = p.type,
                pricelevel_type_name = p.typeDisplay,
                pricelevel_descr = p.descr,
                pricelevel_is_active = p.isactive,
                pricelevel_display_weight = p.displayweight,
                pricelevel_backcolor = p.backcolor,
            };
        }

        /// <summary>
        /// Lists price levels with paging, sorting and an optional name search, using the short
        /// mapping for each row.
        /// </summary>
        public Stream GetPriceLevels(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetPriceLevels);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));
            if (RRHelper.IsNotOk(rrApiAuth)) return WriteJsonResponse<PagedResult_Api<PriceLevel_Api>>(null);

            // A null request is replaced by defaults so the paging and filter fields below can be
            // read without null checks.
            var req = request ?? new EntityListRequest_Api();
            // Client sort names are translated to entity property names, case-insensitively; when
            // SortBy is not resolved, sorting falls back to displayweight.
            var sort = EntityListHelper.ResolveSort(req.SortBy, "displayweight", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "pricelevel_name", "name" },
                { "pricelevel_display_weight", "displayweight" },
            });

            // Only price levels whose type is one of these three values are listed; any other type
            // is left out of the results.
            var mainTypes = new[] { 10, 20, 30 };

            // This read passes ReadUncommitted isolation, so it can see rows other transactions
            // have not yet committed; the write endpoints pass null in that position.
            return new DbScope().RunBodyTransaction(
                (dbScope) =>
                {
                    var result = EntityListHelper.RunList<PriceLevels, PriceLevel_Api>(
                        dbScope,
                        (q) =>
                        {
                            // The type filter is built with Restrictions.In on the property
                            // projection so the list of values becomes a single SQL IN condition.
                            q.Where(Restrictions.In(Projections.Property<PriceLevels>(p => p.type), mainTypes));

                            // Inactive levels are hidden unless the request asks for them.
                            if (!req.IncludeInactive)
                                q.Where(p => p.isactive);

                            // The search text may match anywhere in the name, so a search for "ar"
                            // matches both "Bar" and "Terrace".
                            if (!string.IsNullOrWhiteSpace(req.Search))
                                q.WhereRestrictionOn(p => p.name).IsLike(req.Search, MatchMode.Anywhere);
                        },
                        sort, req.SortDesc, req.PageIndex, req.PageSize, 1000,
                        MapPriceLevel
                    );

                    // The log shows the rows on this page against the total that matched, for
                    // example 20/57 when a 20-row page is taken from 57 matches.
                    OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: pricelevels={result.Items.Count}/{result.TotalCount}");

                    return WriteJsonResponse(result);
                },
                typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
                sqlex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {sqlex}", typeof(ApiPosServer));
                    return WriteJsonResponse<PagedResult_Api<PriceLevel_Api>>(null);
                }
            );
        }

        // ==================== PRICE LEVELS (write) ====================

        private static PriceLevel_Api MapPriceLevelFull(PriceLevels p)
        {
            // Full mapping for a single price level. Rates are stored as fractions and sent as
            // percentages, so a charge_rate of 0.125 becomes 12.5; a null comm_rate stays null
            // instead of becoming 0. pricelevel_kitchen_print is true only when printkitchenmode
            // is 0. A null parent or profile gives null id and name, and a null displaygroups
            // collection gives an empty list rather than null.
            return new PriceLevel_Api
            {
                pricelevel_id = EntityHelper.GetId(p),
                pricelevel_name = p.name,
                pricelevel_type = p.type,
                pricelevel_type_name = p.typeDisplay,
                pricelevel_descr = p.descr,
                pricelevel_is_active = p.isactive,
                pricelevel_display_weight = p.displayweight,
                pricelevel_parent_id = p.parentpricelvl == null ? (Guid?)null : EntityHelper.GetId(p.parentpricelvl),
                pricelevel_parent_name = p.parentpricelvl == null ? null : EntityHelper.GetNameInit(p.parentpricelvl),
                pricelevel_is_system = p.IsSystemId,
                pricelevel_backcolor = p.backcolor,

                pricelevel_ask_tab = p.isasknewtab,
                pricelevel_ask_table = p.isasknewtable,
                pricelevel_ask_customer = p.isaskcustomer,
                pricelevel_customer_required = p.iscustomerrequired,
                pricelevel_customer_fees = p.iscustomerfees,
                pricelevel_asktag_close_tab = p.isasktag_tab,
                pricelevel_asktag_close_table = p.isasktag_table,
                pricelevel_asktag_start_tab = p.isasktag_start_tab,
                pricelevel_asktag_start_table = p.isasktag_start_table,
                pricelevel_print_guest_check = p.isprintguestcheck,
                pricelevel_print_sales_receipt = p.isprintsalesreceipt,
                pricelevel_print_kitchen = p.isprintkitchen,
                pricelevel_kitchen_print = p.printkitchenmode == 0,
                pricelevel_print_prefix = p.printprefix,
                pricelevel_print_suffix = p.printsuffix,
                pricelevel_print_suffix_nl = p.printsuffix_nl,
                pricelevel_print_kitchen_prefix = p.printkitchenprefix,
                pricelevel_print_kitchen_suffix = p.printkitchensuffix,
                pricelevel_print_kitchen_suffix_nl = p.printkitchensuffix_nl,

                // Charges / Discounts
                pricelevel_is_charge = p.ischarge,
                pricelevel_charge_text = p.chargetext,
                pricelevel_charge_pct = p.charge_rate * 100m,
                pricelevel_charge_fixed = p.charge_brutto,
                pricelevel_charge_trigger_guestqty = p.chargetrigger_guestqty,
                pricelevel_charge_trigger_amount = p.chargetrigger_amount,
                pricelevel_tip_text = p.tiptext,
                pricelevel_is_discount = p.isdiscount,
                pricelevel_discount_pct = p.discount_rate * 100m,
                pricelevel_discount_fixed = p.discount_brutto,
                pricelevel_discount_trigger_guestqty = p.discounttrigger_guestqty,
                pricelevel_discount_trigger_amount = p.discounttrigger_amount,

                pricelevel_displaygroup_ids = p.displaygroups == null
                    ? new List<Guid>()
                    : p.displaygroups.Select(g => EntityHelper.GetId(g)).ToList(),
                pricelevel_foc = p.isfoc,

                pricelevel_hms_nr = p.hms_nr,
                pricelevel_comm_pct = p.comm_rate == null ? (decimal?)null : p.comm_rate * 100m,
                pricelevel_comm_prio = p.comm_prio,
                pricelevel_secprofile_id = p.secprofile == null ? (Guid?)null : EntityHelper.GetId(p.secprofile),
                pricelevel_secprofile_name = p.secprofile == null ? null : EntityHelper.GetNameInit(p.secprofile),
                pricelevel_vipcard = p.vipcard,
                pricelevel_vipcard_required = p.vipcard_required,

                pricelevel_loop_autocreate = p.loop_autocreate,

                pricelevel_grid_idx = p.grid_idx,
            };
        }
    }
}
