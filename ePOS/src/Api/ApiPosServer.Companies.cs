/*
 * Serves the POS API's company and currency endpoints: paged listing plus create and update for
 * both, and delete for companies. Each endpoint first authorises the caller for its own endpoint
 * id, logs the request, and write endpoints also require write level and a usable request before
 * any database work. The work then runs in one DbScope transaction body, with a separate exception
 * body that logs the exception and returns a generic failure result. Lists go through
 * EntityListHelper with a filter, a sort key and paging. Writes map request fields onto an entity,
 * save it, and echo it back through MapCompany or MapCurrency.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;

using DataDb.Api;

using JalsaLix.ApiContracts;

using NHibernate.Criterion;

using StandardDataDb;
using StandardDataDb.Entities;

using StandardUtilities;

namespace ePOS.Api;

internal partial class ApiPosServer : IAPIv1
{
    public Stream GetCompanies(EntityListRequest_Api request)
    {
        // Authorisation is checked per endpoint, so each method passes its own ApiEndpoints value;
        // the result is kept because every later log line includes its text.
        var rrApiAuth = CheckUser(OperationContext.Current, reqApiGroup: ApiGroups.POS, reqApiEndpoint: ApiEndpoints.GetCompanies);
        OnApiLog($"In: {rrApiAuth.GetText()}");
        // A failed auth check returns a null payload, unlike the later checks, which return an
        // IsError result with a message.
        if (rrApiAuth.IsNotOk()) return WriteJsonResponse<PagedResult_Api<Company_Api>>(null);

        // A missing request body is treated as default list options instead of failing, so every
        // later read of req is safe.
        var req = request ?? new EntityListRequest_Api();
        // The sort key defaults to "name". The case-insensitive map lets a client sort by the API
        // field name, so "company_name" or "Company_Name" both resolve to the entity property
        // name.
        var sort = EntityListHelper.ResolveSort(req.SortBy, "name",
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { ["company_name"] = "name" });

        // The list runs at ReadUncommitted, so a page can include rows that other open
        // transactions have not yet committed.
        return new DbScope().RunBodyTransaction(
            body: dbScope =>
            {
                var page = EntityListHelper.RunList<Companies, Company_Api>(dbScope,
                    filter: q =>
                    {
                        // Inactive companies are left out unless the caller asks for them; only
                        // company listing has this filter.
                        if (!req.IncludeInactive) q.Where(x => x.isactive);
                        // MatchMode.Anywhere makes this a contains match, LIKE '%term%', so
                        // searching "acme" matches a name such as "North Acme Ltd". A blank or
                        // whitespace search adds no restriction.
                        if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere);
                    },
                    sort: sort, sortDesc: req.SortDesc,
                    pageIndex: req.PageIndex, pageSize: req.PageSize,
                    maxPageSize: 1000,
                    map: MapCompany);

                // The count pair is items on this page over the total that matched. For example,
                // 50/230 means the first 50 of 230 matching companies.
                OnApiLog($"Out: {rrApiAuth.GetText()}: companies={page.Items.Count}/{page.TotalCount}");
                return WriteJsonResponse(page);
            },
            callerType: typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: System.Data.IsolationLevel.ReadUncommitted,
            exceptionBody: ex =>
            {
                // The exception text goes only to the log. The client gets the same null payload
                // as a failed auth check.
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Company_Api>>(null);
            });
    }

    public Stream CreateCompany(Company_Api request)
    {
        var rrApiAuth = CheckUser(OperationContext.Current, reqApiGroup: ApiGroups.POS, reqApiEndpoint: ApiEndpoints.CreateCompany);
        OnApiLog($"In: {rrApiAuth.GetText()}");
        if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<Company_Api>>(null);
        // Write level is checked only after authentication succeeds, and before the request is
        // inspected.
        if (!RequireWriteLevel())
            return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "You do not have permission to create companies." });
        if (request == null)
            return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "Request is required." });

        return new DbScope().RunBodyTransaction(
            body: dbScope =>
            {
                // A new entity takes all five editable fields straight from the request. No field
                // is validated here, so any rejection comes from Save.
                var ent = new Companies
                {
                    name = request.company_name,
                    descr = request.company_descr,
                    creditmax = request.company_creditmax,
                    creditmax_daily = request.company_creditmax_daily,
                    isactive = request.company_is_active
                };

                var rrSave = ent.Save(dbScope);
                // When the save result has no message, the fixed text "Create failed." is sent
                // instead.
                if (rrSave.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<Company_Api>
                    {
                        IsError = true,
                        Message = rrSave.GetMessage() ?? "Create failed."
                    });

                OnApiLog($"Out: {rrApiAuth.GetText()}: created company {ent.GetId()} by user {CurrentUser?.UserId}");
                // The reply is mapped from the saved entity, not the request, so the id the client
                // receives is whatever the entity reports after Save.
                return WriteJsonResponse(new EntityResult_Api<Company_Api> { Item = MapCompany(ent) });
            },
            callerType: typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: null,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                // Unexpected exceptions give the same "Create failed." text as a save with no
                // message, so the client cannot tell the two apart.
                return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "Create failed." });
            });
    }

    public Stream UpdateCompany(Company_Api request)
    {
        var rrApiAuth = CheckUser(OperationContext.Current, reqApiGroup: ApiGroups.POS, reqApiEndpoint: ApiEndpoints.UpdateCompany);
        OnApiLog($"In: {rrApiAuth.GetText()}");
        if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<Company_Api>>(null);
        if (!RequireWriteLevel())
            return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "You do not have permission to edit companies." });
        // An empty Guid is rejected before any transaction is opened, because it can never
        // identify a stored company.
        if (request == null || request.company_id == Guid.Empty)
            return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "A valid company id is required." });

        return new DbScope().RunBodyTransaction(
            body: dbScope =>
            {
                var ent = BaseEntity<Companies>.Get(dbScope, request.company_id);
                // A missing company is an error for update, whereas delete treats the same case as
                // success.
                if (ent == null)
                    return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "Company not found." });

                // Every editable field is overwritten, so a client that omits a field sends its
                // default value and clears the stored one.
                ent.name = request.company_name;
                ent.descr = request.company_descr;
                ent.creditmax = request.company_creditmax;
                ent.creditmax_daily = request.company_creditmax_daily;
                ent.isactive = request.company_is_active;

                var rrSave = ent.Update(dbScope);
                if (rrSave.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<Company_Api>
                    {
                        IsError = true,
                        Message = rrSave.GetMessage() ?? "Update failed."
                    });

                OnApiLog($"Out: {rrApiAuth.GetText()}: updated company {ent.GetId()} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<Company_Api> { Item = MapCompany(ent) });
            },
            callerType: typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: null,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "Update failed." });
            });
    }

    public Stream DeleteCompany(EntityDeleteRequest_Api request)
    {
        var rrApiAuth = CheckUser(OperationContext.Current, reqApiGroup: ApiGroups.POS, reqApiEndpoint: ApiEndpoints.DeleteCompany);
        OnApiLog($"In: {rrApiAuth.GetText()}");
        if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<Company_Api>>(null);
        if (!RequireWriteLevel())
            return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "You do not have permission to delete companies." });
        // Rejects an empty id before opening a transaction, as update does.
        if (request == null || request.Id == Guid.Empty)
            return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "A valid company id is required." });

        return new DbScope().RunBodyTransaction(
            body: dbScope =>
            {
                var ent = BaseEntity<Companies>.Get(dbScope, request.Id);
                if (ent == null)
                    return WriteJsonResponse(new EntityResult_Api<Company_Api>()); // idempotent delete

                // Delete failures carry the entity's own message when it has one, falling back to
                // "Delete failed."
                var rrDel = ent.Delete(dbScope);
                if (rrDel.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<Company_Api>
                    {
                        IsError = true,
                        Message = rrDel.GetMessage() ?? "Delete failed."
                    });

                OnApiLog($"Out: {rrApiAuth.GetText()}: deleted company {ent.GetId()} by user {CurrentUser?.UserId}");
                // A successful delete returns an empty result with no Item, the same shape as
                // deleting a company that was not found.
                return WriteJsonResponse(new EntityResult_Api<Company_Api>());
            },
            callerType: typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: null,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Company_Api> { IsError = true, Message = "Delete failed." });
            });
    }

    /// <summary>
    /// The mapping reads IsDefault out to currency_is_default, but ApplyCurrencyEditable never
    /// writes that field back, so create and update cannot change it.
    /// </summary>
    private static Currency_Api MapCurrency(Currencies c) => new Currency_Api
    {
        currency_id = c.GetId(),
        currency_name = c.name,
        currency_code = c.code,
        currency_symbol = c.symbol,
        currency_rate = c.rate,
        currency_is_default = c.IsDefault,
        currency_unit = c.unit,
        currency_fraction = c.fraction,
        currency_is_print_extra = c.isprintextra
    };

    public Stream GetCurrencies(EntityListRequest_Api request)
    {
        var rrApiAuth = CheckUser(OperationContext.Current, reqApiGroup: ApiGroups.POS, reqApiEndpoint: ApiEndpoints.GetCurrencies);
        OnApiLog($"In: {rrApiAuth.GetText()}");
        if (rrApiAuth.IsNotOk()) return WriteJsonResponse<PagedResult_Api<Currency_Api>>(null);

        var req = request ?? new EntityListRequest_Api();
        // Currencies can be sorted by name or code under their API field names; the default is
        // name.
        var sort = EntityListHelper.ResolveSort(req.SortBy, "name",
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                ["currency_name"] = "name",
                ["currency_code"] = "code"
            });

        return new DbScope().RunBodyTransaction(
            body: dbScope =>
            {
                var page = EntityListHelper.RunList<Currencies, Currency_Api>(dbScope,
                    filter: q =>
                    {
                        // The search applies only to the name, not the code, and there is no
                        // active/inactive filter for currencies.
                        if (!string.IsNullOrWhiteSpace(req.Search)) q.WhereRestrictionOn(x => x.name).IsLike(req.Search, MatchMode.Anywhere);
                    },
                    sort: sort, sortDesc: req.SortDesc,
                    pageIndex: req.PageIndex, pageSize: req.PageSize,
                    maxPageSize: 1000,
                    map: MapCurrency);

                OnApiLog($"Out: {rrApiAuth.GetText()}: currencies={page.Items.Count}/{page.TotalCount}");
                return WriteJsonResponse(page);
            },
            callerType: typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: System.Data.IsolationLevel.ReadUncommitted,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<Currency_Api>>(null);
            });
    }

    /// <summary>
    /// Create and update both use this method, so they always write the same seven fields. A field
    /// added here is picked up by both endpoints.
    /// </summary>
    private static void ApplyCurrencyEditable(Currencies ent, Currency_Api req)
    {
        ent.name = req.currency_name;
        ent.code = req.currency_code;
        ent.symbol = req.currency_symbol;
        ent.rate = req.currency_rate;
        ent.unit = req.currency_unit;
        ent.fraction = req.currency_fraction;
        ent.isprintextra = req.currency_is_print_extra;
    }

    public Stream CreateCurrency(Currency_Api request)
    {
        var rrApiAuth = CheckUser(OperationContext.Current, reqApiGroup: ApiGroups.POS, reqApiEndpoint: ApiEndpoints.CreateCurrency);
        OnApiLog($"In: {rrApiAuth.GetText()}");
        if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<Currency_Api>>(null);
        if (!RequireWriteLevel())
            return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "You do not have permission to create currencies." });
        if (request == null)
            return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "Request is required." });

        return new DbScope().RunBodyTransaction(
            body: dbScope =>
            {
                // The blank entity gets every editable field from the request before Save. Fields
                // not written by ApplyCurrencyEditable keep the entity's defaults.
                var ent = new Currencies();
                ApplyCurrencyEditable(ent, request);

                var rrSave = ent.Save(dbScope);
                if (rrSave.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<Currency_Api>
                    {
                        IsError = true,
                        Message = rrSave.GetMessage() ?? "Create failed."
                    });

                OnApiLog($"Out: {rrApiAuth.GetText()}: created currency {ent.GetId()} by user {CurrentUser?.UserId}");
                // The reply echoes the entity after Save, including whatever IsDefault value the
                // new entity holds.
                return WriteJsonResponse(new EntityResult_Api<Currency_Api> { Item = MapCurrency(ent) });
            },
            callerType: typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: null,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "Create failed." });
            });
    }

    public Stream UpdateCurrency(Currency_Api request)
    {
        var rrApiAuth = CheckUser(OperationContext.Current, reqApiGroup: ApiGroups.POS, reqApiEndpoint: ApiEndpoints.UpdateCurrency);
        OnApiLog($"In: {rrApiAuth.GetText()}");
        if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<Currency_Api>>(null);
        if (!RequireWriteLevel())
            return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "You do not have permission to edit currencies." });
        // Both a null body and an empty currency_id fail here with the same message, before any
        // database access.
        if (request == null || request.currency_id == Guid.Empty)
            return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "A valid currency id is required." });

        return new DbScope().RunBodyTransaction(
            body: dbScope =>
            {
                var ent = BaseEntity<Currencies>.Get(dbScope, request.currency_id);
                if (ent == null)
                    return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "Currency not found." });

                // All seven editable fields are overwritten, so omitted request fields replace
                // stored values with their defaults.
                ApplyCurrencyEditable(ent, request);

                var rrSave = ent.Update(dbScope);
                if (rrSave.IsNotOk())
                    return WriteJsonResponse(new EntityResult_Api<Currency_Api>
                    {
                        IsError = true,
                        Message = rrSave.GetMessage() ?? "Update failed."
                    });

                OnApiLog($"Out: {rrApiAuth.GetText()}: updated currency {ent.GetId()} by user {CurrentUser?.UserId}");
                // The reply maps the updated entity, so it shows the stored IsDefault rather than
                // any value the client sent.
                return WriteJsonResponse(new EntityResult_Api<Currency_Api> { Item = MapCurrency(ent) });
            },
            callerType: typeof(ApiPosServer),
            useNoCascadeFactory: false,
            isolationLevel: null,
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                // Exceptions during lookup, update or mapping all end here, and the client sees
                // only the generic "Update failed."
                return WriteJsonResponse(new EntityResult_Api<Currency_Api> { IsError = true, Message = "Update failed." });
            });
    }
}
