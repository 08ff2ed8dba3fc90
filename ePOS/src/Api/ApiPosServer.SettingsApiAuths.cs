/*
 * Serves the POS server's store-settings and API-auth endpoints. Each public endpoint runs the
 * same sequence: CheckUser authenticates and the result is logged, then a permission level is
 * checked, then the input is validated before any database work. The work itself runs inside a
 * DbScope transaction whose exceptionBody logs the exception and returns an error JSON. Settings
 * are read and written per group through StoreSettingsCatalog, ApplySetting and MapSetting. API
 * auths are listed, created and updated through ApplyApiAuthEditable, and MapApiAuth returns only
 * has-value flags for the three secret fields, not the secrets themselves.
 */
using DataDb.Api;
using JalsaLix.ApiContracts;
using Newtonsoft.Json;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using static System.Runtime.CompilerServices.RuntimeHelpers;

namespace ePOS.Api
{
    partial class ApiPosServer: IAPIv1
    {
        // Apply one store setting to the user context. Caller (UpdateSettings) is responsible for the per-setting Support gate;
        // this helper is per-type dispatch only: bool / enum / int / decimal / time / string / textarea / fk.
        private static void ApplySetting(DbScope dbScope, SettingDef def, string value)
        {
            // Trimming once here gives every branch the same cleaned value; a null value stays
            // null.
            value = value?.Trim();
            switch (def.Type)
            {
                case "bool":
                    // Only "true" in any letter case stores true, so null, empty, "1" or "yes" all
                    // store false.
                    AppSetts.SetBool(dbScope, def.Name, string.Equals(value, "true", StringComparison.OrdinalIgnoreCase));
                    break;
                case "enum":
                case "int":
                    // Enum settings share int storage. An empty or unparsable value stores null
                    // and clears the setting instead of keeping the old one; for example "12"
                    // stores 12, but "12.5" stores null because NumberStyles.Integer rejects a
                    // decimal point.
                    AppSetts.SetInt(dbScope, def.Name, int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var intVal) ? (int?)intVal : null);
                    break;
                case "decimal":
                    // The invariant culture with NumberStyles.Number reads "1,234.50" as 1234.50
                    // whatever the server locale is, and an invalid value stores null.
                    AppSetts.SetDecimal(dbScope, def.Name, decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var decVal) ? (decimal?)decVal : null);
                    break;
                case "time":
                    // Accepted formats come from _hhmmFormats. Only the time of day from the parse
                    // is kept and placed on today's date, so a value like "14:30" becomes today at
                    // 14:30, and any parse failure stores null.
                    DateTime? timeVal = null;
                    if (!string.IsNullOrWhiteSpace(value) && DateTime.TryParseExact(value.Trim(), _hhmmFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var tod))
                        timeVal = DateTime.Today.Add(tod.TimeOfDay);
                    AppSetts.SetDateTime(dbScope, def.Name, timeVal);
                    break;
                case "string":
                case "textarea":
                    // Empty input, including whitespace-only input emptied by the trim above, is
                    // stored as null.
                    AppSetts.SetStr(dbScope, def.Name, string.IsNullOrEmpty(value) ? null : value);
                    break;
                case "fk":
                    // A value that is not a valid GUID becomes a null id, clearing the reference.
                    var fkId = Guid.TryParse(value, out var parsed) ? (Guid?)parsed : null;
                    // Only the Payments and Taxes targets write an id; any other FkTarget reaches
                    // the break without storing anything.
                    if (def.FkTarget == "Payments")
                        AppSetts.SetId(dbScope, def.Name, fkId, Payments.EntityType, Payments.TableName);
                    else if (def.FkTarget == "Taxes")
                        AppSetts.SetId(dbScope, def.Name, fkId, Taxes.EntityType, Taxes.TableName);
                    break;
            }
        }

        /// <summary>
        /// Returns every catalog setting of one group with its current value, wrapped with the
        /// group key and title.
        /// </summary>
        public Stream GetSettings(SettingsRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetSettings);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            // A failed authentication returns a null body with no error message.
            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<SettingsGroup_Api>>(null);

            // Viewing settings requires the same write level that editing does.
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<SettingsGroup_Api> { IsError = true, Message = "You do not have permission to view store settings." });

            var group = request?.settings_group;
            var title = StoreSettingsGroups.FirstOrDefault(x => x.Key == group).Title;

            // A group is accepted only when it is non-empty and has a title in
            // StoreSettingsGroups.
            if (string.IsNullOrEmpty(group) || title == null)
                return WriteJsonResponse(new EntityResult_Api<SettingsGroup_Api> { IsError = true, Message = "Unknown settings group." });

            return new DbScope().RunBodyTransaction(body: dbScope =>
            {
                // Computed once per request and handed to every MapSetting call.
                bool isSupport = HasDebugReadLevel();
                // Items come back in catalog order, filtered to the requested group.
                var items = StoreSettingsCatalog
                    .Where(x => x.Group == group)
                    .Select(x => MapSetting(dbScope, x, isSupport))
                    .ToList();

                return WriteJsonResponse(new EntityResult_Api<SettingsGroup_Api>
                {
                    Item = new SettingsGroup_Api { settings_group = group, settings_group_title = title, items = items }
                });
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<SettingsGroup_Api> { IsError = true, Message = "Couldn't load settings." });
            }, isolationLevel: IsolationLevel.ReadUncommitted);
        }

        /// <summary>
        /// Applies a batch of name/value assignments to one settings group, then returns the whole
        /// group as it stands after the writes.
        /// </summary>
        public Stream UpdateSettings(SettingsUpdateRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateSettings);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<SettingsGroup_Api>>(null);

            // Write level lets a user edit the group, and Support-only settings are gated again
            // per item below.
            if (!RequireWriteLevel())
                return WriteJsonResponse(new EntityResult_Api<SettingsGroup_Api> { IsError = true, Message = "You do not have permission to edit store settings." });

            var group = request?.settings_group;
            var title = StoreSettingsGroups.FirstOrDefault(x => x.Key == group).Title;

            if (string.IsNullOrEmpty(group) || title == null)
                return WriteJsonResponse(new EntityResult_Api<SettingsGroup_Api> { IsError = true, Message = "Unknown settings group." });

            return new DbScope().RunBodyTransaction(body: dbScope =>
            {
                bool isSupport = HasDebugReadLevel();

                // The lookup holds only this group's settings, so names from other groups never
                // match. ToDictionary throws on a duplicate name in the group, and that exception
                // ends in the "Save failed." response.
                var lookup = StoreSettingsCatalog.Where(x => x.Group == group).ToDictionary(x => x.Name, x => x);

                // A missing items list applies nothing but still returns the group's current
                // values.
                foreach (var assignment in request.items ?? new List<SettingAssignment_Api>())
                {
                    // Null assignments and unknown names are skipped silently, with no error
                    // returned to the caller.
                    if (assignment?.setting_name == null || !lookup.TryGetValue(assignment.setting_name, out var def))
                        continue;

                    // Server-side Support gate: block non-Support users from Support-only settings.
                    if (def.Access == SettAccess.Support && !isSupport)
                    {
                        // A blocked attempt is logged and skipped, and the remaining assignments
                        // are still applied.
                        OnApiLog($"Blocked: user {CurrentUser?.UserId} (lvl {CurrentUser?.Level}) attempted Support-only setting '{def.Name}' in group '{group}'");
                        continue;
                    }

                    // Assignments apply in request order, so when a name repeats, the last value
                    // is the one stored.
                    ApplySetting(dbScope, def, assignment.setting_value);
                }

                // The group is read again after the writes, so the response shows what was stored;
                // for example, an invalid int shows as cleared rather than as the text that was
                // sent.
                var items = StoreSettingsCatalog
                    .Where(x => x.Group == group)
                    .Select(x => MapSetting(dbScope, x, isSupport))
                    .ToList();

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated settings group '{group}' by user {CurrentUser?.UserId}");

                return WriteJsonResponse(new EntityResult_Api<SettingsGroup_Api>
                {
                    Item = new SettingsGroup_Api { settings_group = group, settings_group_title = title, items = items }
                });
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<SettingsGroup_Api> { IsError = true, Message = "Save failed." });
            });
        }
        /// <summary>
        /// Copies display fields and the readable *_name values from the entity. The Azure shared
        /// key, key value and key password are reported only as has-value booleans.
        /// </summary>
        private static ApiAuth_Api MapApiAuth(ApiAuths a) => new ApiAuth_Api
        {
            apiauth_id = a.GetId(),
            apiauth_name = a.name,
            apiauth_descr = a.descr,
            apiauth_endppath = a.endppath,
            apiauth_conntype = a.conntype,
            apiauth_conntype_name = a.ConnTypeDisplay,
            apiauth_connmode = a.connmode,
            apiauth_connmode_name = a.ConnModeDisplay,
            apiauth_connprotocol = a.connprotocol,
            apiauth_connprotocol_name = a.ConnProtocolDisplay,
            apiauth_is_soap_wsdl = a.isconnsoapwsdl,
            apiauth_azure_namespace = a.azurenamespace,
            apiauth_has_azure_key = !string.IsNullOrEmpty(a.azuresharedkey),
            apiauth_key_name = a.keyname,
            apiauth_has_key_value = !string.IsNullOrEmpty(a.keyvalue),
            apiauth_key_value_type = a.keyvaluetype,
            apiauth_key_user = a.keyuser,
            apiauth_has_key_pass = !string.IsNullOrEmpty(a.keypass),
            apiauth_key_pass_type = a.keypasstype,
            apiauth_is_allow = a.isallow,
            apiauth_is_active = a.isactive,
            apiauth_is_system = a.IsSystemId
        };

        // Copies editable fields; sentinel = "leave unchanged" when *_set is null; empty string clears the secret.
        private static void ApplyApiAuthEditable(ApiAuths ent, ApiAuth_Api req)
        {
            // Non-secret fields are overwritten unconditionally, so an update request must carry
            // every current value; an omitted field is set to whatever the request holds for it.
            ent.name = req.apiauth_name;
            ent.descr = req.apiauth_descr;
            ent.endppath = req.apiauth_endppath;
            ent.conntype = req.apiauth_conntype;
            ent.connmode = req.apiauth_connmode;
            ent.connprotocol = req.apiauth_connprotocol;
            ent.isconnsoapwsdl = req.apiauth_is_soap_wsdl;
            ent.azurenamespace = req.apiauth_azure_namespace;
            ent.keyname = req.apiauth_key_name;
            ent.keyvaluetype = req.apiauth_key_value_type;
            ent.keyuser = req.apiauth_key_user;
            ent.keypasstype = req.apiauth_key_pass_type;
            ent.isallow = req.apiauth_is_allow;
            ent.isactive = req.apiauth_is_active;
            // Each secret follows the same three-way rule: a null *_set leaves it unchanged, an
            // empty string clears it to null, and any other text replaces it.
            if (req.apiauth_azure_key_set != null)
                ent.azuresharedkey = string.IsNullOrEmpty(req.apiauth_azure_key_set) ? null : req.apiauth_azure_key_set;
            if (req.apiauth_key_value_set != null)
                ent.keyvalue = string.IsNullOrEmpty(req.apiauth_key_value_set) ? null : req.apiauth_key_value_set;
            if (req.apiauth_key_pass_set != null)
                ent.keypass = string.IsNullOrEmpty(req.apiauth_key_pass_set) ? null : req.apiauth_key_pass_set;
        }

        /// <summary>
        /// Returns a filtered, sorted page of API auths. It needs debug read level, and on any
        /// failure it returns a null body rather than an error message.
        /// </summary>
        public Stream GetApiAuths(EntityListRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetApiAuths);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<PagedResult_Api<ApiAuth_Api>>(null);

            if (!RequireDebugReadLevel())
                return WriteJsonResponse<PagedResult_Api<ApiAuth_Api>>(null);

            var req = request ?? new EntityListRequest_Api();
            // Only the client key "apiauth_name" is mapped, to the name column, and name is also
            // the default sort.
            var sort = EntityListHelper.ResolveSort(req.SortBy, "name", new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "apiauth_name", "name" } });

            return new DbScope().RunBodyTransaction(body: dbScope =>
            {
                // The query callback adds filters before EntityListHelper applies the sort and
                // paging and maps each row with MapApiAuth.
                var result = EntityListHelper.RunList<ApiAuths, ApiAuth_Api>(dbScope, q =>
                {
                    // Inactive entries are left out unless the request asks for them.
                    if (!req.IncludeInactive)
                        q.Where(x => x.isactive);
                    // The search term matches anywhere within the name, as a substring LIKE.
                    if (!string.IsNullOrWhiteSpace(req.Search))
                        q.WhereRestrictionOn(x => x.name).IsLike(req.Search, NHibernate.Criterion.MatchMode.Anywhere);
                }, sort, req.SortDesc, req.PageIndex, req.PageSize, 1000, MapApiAuth);

                // Logs the item count of the returned page against the total number of matches.
                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: apiauths={result.Items.Count}/{result.TotalCount}");
                return WriteJsonResponse(result);
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<ApiAuth_Api>>(null);
            }, isolationLevel: IsolationLevel.ReadUncommitted);
        }

        /// <summary>
        /// Creates an API auth from the request and returns it as saved.
        /// </summary>
        public Stream CreateApiAuth(ApiAuth_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.CreateApiAuth);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<ApiAuth_Api>>(null);

            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "You do not have permission to create API auths." });

            // Name and endpoint path are checked here before a transaction opens; update checks
            // only the name.
            if (request == null || string.IsNullOrWhiteSpace(request.apiauth_name))
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "Name cannot be empty!" });
            if (string.IsNullOrWhiteSpace(request.apiauth_endppath))
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "Endpoint path cannot be empty!" });

            return new DbScope().RunBodyTransaction(body: dbScope =>
            {
                // On a new entity, a null *_set leaves that secret at whatever the new entity
                // starts with.
                var ent = new ApiAuths();
                ApplyApiAuthEditable(ent, request);
                // A save failure returns the message from the save result, or "Create failed."
                // when it carries none.
                var rrSave = ent.Save(dbScope);
                if (DbRRHelper.IsNotOk(rrSave))
                    return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrSave) ?? "Create failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: created apiauth {ent.GetId()} by user {CurrentUser?.UserId}");
                // The response is mapped from the entity after Save, so it carries the id that the
                // log line above also reports.
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { Item = MapApiAuth(ent) });
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "Create failed." });
            });
        }

        /// <summary>
        /// Overwrites an existing API auth's editable fields and secrets and returns the updated
        /// record.
        /// </summary>
        public Stream UpdateApiAuth(ApiAuth_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateApiAuth);
            OnApiLog("In: " + RRHelper.GetText(rrApiAuth));

            if (RRHelper.IsNotOk(rrApiAuth))
                return WriteJsonResponse<EntityResult_Api<ApiAuth_Api>>(null);

            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "You do not have permission to edit API auths." });

            // An empty id is rejected before any lookup runs.
            if (request == null || request.apiauth_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "A valid API auth id is required." });
            if (string.IsNullOrWhiteSpace(request.apiauth_name))
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "Name cannot be empty!" });

            return new DbScope().RunBodyTransaction(body: dbScope =>
            {
                // A missing record returns "API auth not found." from inside the transaction.
                var ent = ApiAuths.Get(dbScope, request.apiauth_id);
                if (ent == null)
                    return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "API auth not found." });

                ApplyApiAuthEditable(ent, request);
                // Update runs only after ApplyApiAuthEditable, so it persists the fields and
                // secrets exactly as the request set them.
                var rrUpd = ent.Update(dbScope);
                if (DbRRHelper.IsNotOk(rrUpd))
                    return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = DbRRHelper.GetMessage(rrUpd) ?? "Update failed." });

                OnApiLog($"Out: {RRHelper.GetText(rrApiAuth)}: updated apiauth {ent.GetId()} by user {CurrentUser?.UserId}");
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { Item = MapApiAuth(ent) });
            }, typeof(ApiPosServer),
            exceptionBody: ex =>
            {
                OnApiLogEx($"In: {RRHelper.GetText(rrApiAuth)}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<ApiAuth_Api> { IsError = true, Message = "Update failed." });
            });
        }
    }
}
