/*
 * Serves the taxes and terminals catalogs: listing both, and creating, editing and deleting taxes
 * and creating terminals. Each public handler follows the same order. It first authenticates with
 * CheckUser and logs the result, then checks permission levels and validates input, and only then
 * opens a DbScope transaction. That transaction takes the body lambda and an exception callback.
 * Lists go through EntityListHelper.RunList with a filter callback, a sort column and paging
 * values, and map entities with MapTax or MapTerminal. Every outcome, including refusals and
 * failures, is returned as a JSON stream from WriteJsonResponse rather than as a thrown fault.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.ServiceModel;
using NHibernate;
using NHibernate.Criterion;
using JalsaLix.ApiContracts;
using StandardDataDb;
using StandardDataDb.Api;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardUtilities;
using static StandardUtilities.ApiEndpoints;
using static StandardUtilities.ApiGroups;
using static StandardDataDb.Entities.EntityHelper;
using static StandardDataDb.Entities.DbRRHelper;
using ePOS.Api;
using Taxes = StandardDataDb.Entities.Taxes;
using CashRegisters = StandardDataDb.Entities.CashRegisters;
using RevCenters = StandardDataDb.Entities.RevCenters;
using AppSetts = StandardDataDb.Entities.AppSetts;

namespace ePOS.Api
{
    /// <summary>
    /// Server-side handlers for the taxes catalog (list, create, edit, delete)
    /// and the terminals catalog (list, create).
    /// </summary>
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        #region Taxes — StandardDataDb.Entities.Taxes (id / rate / descr)

        /// <summary>
        /// Paginated, searchable list of taxes.
        /// Sorting maps the tax_rate / tax_descr columns to the Taxes columns;
        /// unknown sort columns fall back to rate.
        /// </summary>
        public Stream GetTaxes(EntityListRequest_Api request)
        {
            // The auth result text is logged on entry and again on exit or exception, so the lines
            // of one call can be matched up in the log.
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetTaxes);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            // A failed authentication returns a null payload rather than an error object.
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<PagedResult_Api<Tax_Api>>(null);

            // A null request is replaced by a default one, so Search, paging and sort fields can
            // be read below without null checks.
            var req = request ?? new EntityListRequest_Api();
            // The column map is case-insensitive, so a SortBy of "Tax_Descr" still resolves to the
            // descr property.
            string sort = EntityListHelper.ResolveSort(req.SortBy, nameof(Taxes.rate),
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    { "tax_rate", nameof(Taxes.rate) },
                    { "tax_descr", nameof(Taxes.descr) }
                });

            // The read runs at ReadUncommitted, unlike the write handlers, which pass a null
            // isolation level. Items and the total count may therefore reflect uncommitted changes
            // from concurrent transactions.
            return new DbScope().RunBodyTransaction(dbScope =>
            {
                PagedResult_Api<Tax_Api> result = EntityListHelper.RunList<Taxes, Tax_Api>(dbScope,
                    q =>
                    {
                        // A blank or whitespace search adds no filter. Otherwise descr must
                        // contain the text anywhere, so "red" matches a description with "red" in
                        // its middle.
                        if (!string.IsNullOrWhiteSpace(req.Search))
                            q.WhereRestrictionOn(t => t.descr).IsLike(req.Search, MatchMode.Anywhere);
                    },
                    sort, req.SortDesc, req.PageIndex, req.PageSize, 1000,
                    MapTax);

                // Logs the page size against the total, for example "taxes=20/57" when page 1 of
                // 57 rows holds 20.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: taxes={result.Items.Count}/{result.TotalCount}");
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
                ex =>
                {
                    // An exception in the body gets the same null payload as an auth failure, so
                    // the client cannot tell the two apart. The server log can.
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<PagedResult_Api<Tax_Api>>(null);
                });
        }

        /// <summary>Tax rate must be a plausible sales-tax fraction (0..1 inclusive). A negative or >100% rate is a data-entry mistake.</summary>
        private static bool IsValidTaxRate(decimal rate)
        {
            // Both bounds are inclusive: 0 and 1 (100%) pass, while -0.01 and 1.01 fail. A rate of
            // 0.19 means 19%.
            return rate >= 0m && rate <= 1m;
        }

        /// <summary>Create a tax. Requires write level.</summary>
        public Stream CreateTax(Tax_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateTax);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<Tax_Api>>(null);
            // The write-level check runs only after authentication succeeds. An authenticated
            // caller without write level gets a readable message instead of a null payload.
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "You do not have permission to create taxes." });
            // Validation runs before any transaction is opened. A null request reports the rate
            // message, because both conditions share one branch.
            if (request == null || !IsValidTaxRate(request.tax_rate))
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "Tax rate must be between 0% and 100%." });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // The new entity carries only rate and descr. The id written to the log below is
                // read after Save.
                var ent = new Taxes { rate = request.tax_rate, descr = request.tax_descr };

                DbRR rrBody = ent.Save(dbScope);
                // When the save result carries no message, the generic "Create failed." text is
                // used instead.
                if (DbRRHelper.IsNotOk(rrBody))
                    return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrBody) ?? "Create failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created tax {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                // The saved entity is mapped back, so the client receives the stored values
                // together with the id.
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { Item = MapTax(ent) });
            }, typeof(ApiPosServer), false, default(IsolationLevel?),
                ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "Create failed." });
                });
        }

        /// <summary>Edit an existing tax. Requires write level.</summary>
        public Stream UpdateTax(Tax_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateTax);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<Tax_Api>>(null);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "You do not have permission to edit taxes." });
            // The id is checked before the rate, so a request with no id and a bad rate reports
            // the id problem.
            if (request == null || request.tax_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "A valid tax id is required." });
            if (!IsValidTaxRate(request.tax_rate))
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "Tax rate must be between 0% and 100%." });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // The tax is loaded in the same transaction that updates it. An unknown id is
                // reported as not found; no new row is created.
                var ent = BaseEntity<Taxes>.Get(dbScope, request.tax_id);
                if (ent == null)
                    return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "Tax not found." });

                // Both fields are overwritten as sent, so a null tax_descr in the request clears
                // the stored description.
                ent.rate = request.tax_rate;
                ent.descr = request.tax_descr;

                DbRR rrBody = ent.Update(dbScope);
                if (DbRRHelper.IsNotOk(rrBody))
                    return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrBody) ?? "Update failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated tax {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { Item = MapTax(ent) });
            }, typeof(ApiPosServer), false, default(IsolationLevel?),
                ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "Update failed." });
                });
        }

        /// <summary>Delete a tax. Requires write level. Refuses to delete the configured default tax (would orphan the setting).</summary>
        public Stream DeleteTax(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteTax);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<Tax_Api>>(null);
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "You do not have permission to delete taxes." });
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "A valid tax id is required." });

            // The default-tax guard compares ids against AppSetts.DefaultTax before the
            // transaction opens. When no default is configured, any id passes this check.
            if (AppSetts.DefaultTax != null && request.Id == EntityHelper.GetId(AppSetts.DefaultTax))
                return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "Can't delete the default tax. Set a different default first." });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // The delete loads the entity first, so a missing row is answered without calling
                // Delete.
                var ent = BaseEntity<Taxes>.Get(dbScope, request.Id);
                if (ent == null)
                    return WriteJsonResponse(new EntityResult_Api<Tax_Api>()); // idempotent — already gone

                // A delete failure reported by the result uses its message, or "Delete failed."
                // when the result has none.
                DbRR rrBody = ent.Delete(dbScope);
                if (DbRRHelper.IsNotOk(rrBody))
                    return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrBody) ?? "Delete failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: deleted tax {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<Tax_Api>());
            }, typeof(ApiPosServer), false, default(IsolationLevel?),
                ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    // Unlike the create and update handlers, an exception here returns a message
                    // suggesting the tax may be in use.
                    return WriteJsonResponse(new EntityResult_Api<Tax_Api> { IsError = true, Message = "Delete failed. The tax may be in use." });
                });
        }

        #endregion Taxes

        #region Terminals — StandardDataDb.Entities.CashRegisters (nr)

        /// <summary>
        /// The revenue center id and name are both null when the register has none. lastlogin is
        /// converted from UTC to Unix time. terminal_is_current is true only for the register whose
        /// nr equals DbVars.CRNR; with CRNR 3, only terminal 3 is flagged.
        /// </summary>
        private static Terminal_Api MapTerminal(CashRegisters c)
        {
            return new Terminal_Api
            {
                terminal_id = EntityHelper.GetId(c),
                terminal_nr = c.nr,
                terminal_type = c.type,
                terminal_type_name = c.TypeDisplay,
                terminal_descr = c.descr,
                terminal_kitchen_name = c.kitchenname,
                terminal_receipt_name = c.receiptname,
                terminal_revcenter_id = c.revcenter == null ? (Guid?)null : EntityHelper.GetId(c.revcenter),
                terminal_revcenter_name = c.revcenter?.name,
                terminal_is_active = c.isactive,
                terminal_hostname = c.hostname,
                terminal_hostip = c.hostip,
                terminal_appver = c.appver,
                terminal_last_login = DateHelper.UtcToUnixTime(c.lastlogin),
                terminal_is_current = DbVars.CRNR == c.nr
            };
        }

        /// <summary>
        /// Paginated, searchable list of terminals. Requires debug read level.
        /// Excludes terminals of type 255. Search filters by terminal number
        /// or description.
        /// </summary>
        public Stream GetTerminals(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetTerminals);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<PagedResult_Api<Terminal_Api>>(null);
            // Listing terminals also needs debug read level. Lacking it gives the same null
            // payload as a failed authentication.
            if (!RequireDebugReadLevel())
                return WriteJsonResponse<PagedResult_Api<Terminal_Api>>(null);

            var req = request ?? new EntityListRequest_Api();

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                PagedResult_Api<Terminal_Api> result = EntityListHelper.RunList<CashRegisters, Terminal_Api>(dbScope,
                    q =>
                    {
                        // Type 255 registers are always excluded, even when IncludeInactive is
                        // set.
                        q.Where(c => c.type != 255);
                        // Inactive registers are left out unless the request asks to include them.
                        if (!req.IncludeInactive)
                            q.Where(c => c.isactive);
                        if (!string.IsNullOrWhiteSpace(req.Search))
                        {
                            // A search that parses as an integer after trimming is an exact match
                            // on the number. " 12 " returns only terminal 12, not descriptions
                            // that contain "12". Text such as "12a" falls through to a substring
                            // match on descr.
                            if (int.TryParse(req.Search.Trim(), out int nr))
                                q.Where(c => c.nr == nr);
                            else
                                q.WhereRestrictionOn(c => c.descr).IsLike(req.Search, MatchMode.Anywhere);
                        }
                    },
                    nameof(CashRegisters.nr), req.SortDesc, req.PageIndex, req.PageSize, 1000,
                    MapTerminal);

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: terminals={result.Items.Count}/{result.TotalCount}");
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer), false, IsolationLevel.ReadUncommitted,
                ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    return WriteJsonResponse<PagedResult_Api<Terminal_Api>>(null);
                });
        }

        private static RevCenters ResolveRevCenter(DbScope dbScope, Guid? id)
        {
            // A null or empty id means no revenue center. Any other id is looked up in the
            // caller's scope, and whatever Get returns is assigned as is.
            if (!id.HasValue || id.Value == Guid.Empty)
                return null;
            return BaseEntity<RevCenters>.Get(dbScope, id.Value);
        }

        /// <summary>
        /// Copies only the client-editable fields. nr is set through the constructor, and hostname,
        /// hostip, appver and lastlogin are left untouched.
        /// </summary>
        private static void ApplyTerminalEditable(CashRegisters ent, Terminal_Api req, RevCenters revcenter)
        {
            ent.type = req.terminal_type;
            ent.descr = req.terminal_descr;
            ent.kitchenname = req.terminal_kitchen_name;
            ent.receiptname = req.terminal_receipt_name;
            ent.revcenter = revcenter;
            ent.isactive = req.terminal_is_active;
        }

        /// <summary>
        /// Register a new terminal by its terminal number. Requires debug read level and write level.
        /// Refuses an already-registered number.
        /// </summary>
        public Stream CreateTerminal(Terminal_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateTerminal);
            OnApiLog($"In: {RRHelper.GetText(rrApiAuth)}");

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<Terminal_Api>>(null);
            // Both debug read level and write level are required. Missing either one gives the
            // same permission message.
            if (!RequireDebugReadLevel() || !RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { IsError = true, Message = "You do not have permission to create terminals." });
            // Terminal numbers must be positive, so 0 and negative values are rejected before the
            // database is touched.
            if (request == null || request.terminal_nr <= 0)
                return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { IsError = true, Message = "A valid terminal number is required." });

            return new DbScope().RunBodyTransaction(dbScope =>
            {
                // The duplicate check runs inside the same transaction as the save, using a
                // one-element number array. A null or empty result means the number is free.
                var existing = CashRegisters.ListExistByNr(dbScope, new[] { request.terminal_nr }, false);
                if (existing != null && existing.Count > 0)
                    return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { IsError = true, Message = $"Terminal #{request.terminal_nr} already exists." });

                // The terminal number goes into the constructor. The remaining fields are applied
                // afterwards, with the revenue center resolved in the same scope.
                var ent = new CashRegisters(request.terminal_nr);
                ApplyTerminalEditable(ent, request, ResolveRevCenter(dbScope, request.terminal_revcenter_id));

                DbRR rrBody = ent.Save(dbScope);
                if (DbRRHelper.IsNotOk(rrBody))
                    return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrBody) ?? "Create failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created terminal {EntityHelper.GetId(ent)} by user {CurrentUser?.UserId}");
                // The response is mapped from the saved entity. terminal_is_current is therefore
                // true if the new number equals this server's own register number.
                return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { Item = MapTerminal(ent) });
            }, typeof(ApiPosServer), false, default(IsolationLevel?),
                ex =>
                {
                    OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                    // Any exception, including one raised while resolving the revenue center, ends
                    // in the generic create failure message.
                    return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { IsError = true, Message = "Create failed." });
                });
        }
        #endregion Terminals
    }
}
