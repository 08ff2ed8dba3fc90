/*
 * Admin endpoints here update and delete stored application settings, map setting rows into the
 * API contract, and serve paged reference lists of cash registers, printer device configs and user
 * jobs. Each public endpoint calls CheckUser, logs the call, checks a permission level, and then
 * runs its body inside a DbScope transaction whose exception body logs the exception and returns
 * an error message or a null payload. An update first reads the existing row to learn its name,
 * scope and value kind. It then writes the new value through the AppSetts setters keyed by name
 * and scope, and builds the reply from a fresh lookup.
 */
using JalsaLix.ApiContracts;
using NHibernate;
using NHibernate.Criterion;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using Utilities;

namespace ePOS.Api
{
    internal partial class ApiPosServer : DataDb.Api.IAPIv1
    {
        #region Admin: app settings (Group_System / api_system)

        /// <summary>Whether a setting name denotes a secret that must be masked.</summary>
        static bool IsSecretSettingName(string name)
        {
            // A null or empty name is never treated as secret.
            if (string.IsNullOrEmpty(name))
                return false;
            // The name is lowercased once, so each fragment test is case-insensitive on the name
            // side; a fragment found anywhere in the name counts, including inside a longer word.
            var n = name.ToLowerInvariant();
            // The first matching fragment returns true; if none match, the loop falls through to
            // false.
            foreach (var f in _secretSettingFragments)
                if (n.Contains(f))
                    return true;
            return false;
        }

        /// <summary>Whether a setting is protected and may not be changed or removed through these endpoints.</summary>
        static bool IsProtectedSettingName(string name) =>
            !string.IsNullOrEmpty(name) && _protectedSettingNames.Any(p => string.Equals(p, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Whether this setting is a security-profile reference (name convention secpro_*).</summary>
        static bool IsSecProfileSettingName(string name) =>
            !string.IsNullOrEmpty(name) && name.StartsWith("secpro_", StringComparison.OrdinalIgnoreCase);

        /// <summary>Update an application setting.</summary>
        public Stream UpdateAppSetting(AppSetting_Api request)
        {
            // The result of CheckUser is kept for the log lines and for the exception body further
            // down.
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateAppSetting);
            OnApiLog("In: " + rrApiAuth.GetText(), false);

            // An unauthenticated caller gets a null payload rather than an error message.
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<AppSetting_Api>>(null);
            // Managing settings needs the level that RequireDebugReadLevel checks; failing it
            // returns an error message rather than null.
            if (!RequireDebugReadLevel()) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "You do not have permission to manage settings." });
            // A missing request or an empty id is rejected before any transaction is opened.
            if (request == null || request.setting_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "A valid setting id is required." });

            var sc = new DbScope();

            return sc.RunBodyTransaction(dbScope =>
            {
                // The row is found by id only; the request's other fields never choose which row
                // is changed.
                var setting = AppSetts.Get(dbScope, request.setting_id);
                if (setting == null)
                    return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "Setting not found." });
                // Protection is checked on the stored name, not on anything the client sends.
                if (IsProtectedSettingName(setting.name))
                    return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "This setting is protected and can't be changed here." });

                // Name, scope references and value kind are captured before the entity is evicted,
                // because every later write goes through AppSetts by name and scope rather than
                // through this entity.
                var name = setting.name;
                var scopeCash = setting.cashregister;
                var scopeJob = setting.userjob;
                var scopeUser = setting.user;
                var wasValueId = setting.valueid != null;
                var originalValueType = setting.valueidtypeEnum;
                var originalValueTable = setting.valueidtable;
                // A row counts as a security-profile setting if it holds a profile or its name
                // starts with secpro_, even when no profile is attached yet.
                var isSecProfile = setting.valuesecprofile != null || IsSecProfileSettingName(name);

                // merged (surface) entities are not dirty-tracked; drop it so nothing saves implicitly
                dbScope.Evict(setting);

                // Id-valued rows are checked first, so the client's setting_value_type is ignored
                // for them and the original value type and table are kept. Surrounding spaces are
                // trimmed; a null value becomes "" and fails the GUID parse.
                if (wasValueId)
                {
                    // existing GUID/table-reference setting: the id is entered as text
                    if (!Guid.TryParse((request.setting_value ?? "").Trim(), out var newId))
                        return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "Enter a valid id (GUID)." });
                    // The original type and table are passed back, so the reference keeps pointing
                    // at the same kind of entity.
                    AppSetts.SetId(dbScope, name, newId, originalValueType, originalValueTable, scopeCash, scopeJob, scopeUser);
                }
                else if (isSecProfile)
                {
                    // security-profile setting: resolve the selected profile (empty id clears it)
                    SecProfiles profile = null;
                    // A null or Guid.Empty profile id leaves profile null, which clears the
                    // reference instead of failing.
                    if (request.setting_secprofile_id.HasValue && request.setting_secprofile_id.Value != Guid.Empty)
                    {
                        // A non-empty id that matches no profile is an error, so a stale id cannot
                        // silently clear the setting.
                        profile = SecProfiles.Get(dbScope, request.setting_secprofile_id.Value);
                        if (profile == null)
                            return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "Selected security profile not found." });
                    }
                    AppSetts.SetSecProfile(dbScope, name, profile, scopeCash, scopeJob, scopeUser);
                }
                else if (!TryWriteSetting(dbScope, name, request.setting_value_type, request.setting_value, scopeCash, scopeJob, scopeUser, out var err))
                {
                    return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = err });
                }

                // Logged only after the write succeeds; failed validation returns earlier without
                // this line.
                OnApiLog($"Out: {rrApiAuth.GetText()}: updated setting '{name}' by user {CurrentUser?.UserId}", false);

                // The reply is built from a fresh lookup by name and scope, not from the evicted
                // entity. If that lookup returns null, Item is null while IsError stays false.
                var updated = AppSetts.GetCached(name, scopeCash, scopeJob, scopeUser, true);
                return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { Item = updated != null ? MapAppSetting(updated) : null });
            },
            typeof(ApiPosServer), isolationLevel: null,
            exceptionBody: (ex) =>
            {
                // The full exception goes only to the log; the client gets a generic message.
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "Update failed." });
            });
        }

        /// <summary>Delete an application setting (only exact scope+name; never falls back to a more general/global value).</summary>
        public Stream DeleteAppSetting(EntityDeleteRequest_Api request)
        {
            // Same authentication, logging and permission sequence as UpdateAppSetting.
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteAppSetting);
            OnApiLog("In: " + rrApiAuth.GetText(), false);

            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<AppSetting_Api>>(null);
            if (!RequireDebugReadLevel()) return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "You do not have permission to manage settings." });
            // An empty id is rejected up front, unlike an unknown id, which is handled below.
            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "A valid setting id is required." });

            var sc = new DbScope();

            return sc.RunBodyTransaction(dbScope =>
            {
                // An unknown id returns success, so repeating a delete does no harm.
                var setting = AppSetts.Get(dbScope, request.Id);
                if (setting == null)
                    return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = false });
                if (IsProtectedSettingName(setting.name))
                    return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "This setting is protected and can't be removed here." });

                // The delete is keyed by the row's name plus its cash register, user job and user,
                // not by its id.
                AppSetts.DeleteExactSetting(dbScope, setting.name, setting.cashregister, setting.userjob, setting.user);

                OnApiLog($"Out: {rrApiAuth.GetText()}: deleted setting '{setting.name}' by user {CurrentUser?.UserId}", false);
                return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = false });
            },
            typeof(ApiPosServer), isolationLevel: null,
            exceptionBody: (ex) =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                // As with updates, only a generic message reaches the client.
                return WriteJsonResponse(new EntityResult_Api<AppSetting_Api> { IsError = true, Message = "Delete failed." });
            });
        }

        /// <summary>Map an AppSetts row into the API contract (secret masking happens in the admin UI).</summary>
        static AppSetting_Api MapAppSetting(AppSetts a)
        {
            // valueKind stays null except in the security-profile and id branches.
            string valueType, value, valueKind = null;
            Guid? secProId = null;
            string secProName = null;
            // The branch order sets the precedence: security profile first, then text, int,
            // decimal, bool, date and id, and the first non-null column wins. A row with only
            // valueint 5 maps to type Number and value "5".
            if (IsSecProfileSettingName(a.name) || a.valuesecprofile != null)
            {
                valueType = "Reference"; valueKind = "SecProfile";
                if (a.valuesecprofile != null) { secProId = a.valuesecprofile.GetId(); secProName = a.valuesecprofile.name; }
                // With no profile attached, value is "" and both profile fields stay null.
                value = secProName ?? "";
            }
            else if (a.valuestr != null)         { valueType = "Text";     value = a.valuestr; }
            else if (a.valueint != null)         { valueType = "Number";   value = a.valueint.Value.ToString(CultureInfo.InvariantCulture); }
            else if (a.valuedec != null)         { valueType = "Decimal";  value = a.valuedec.Value.ToString(CultureInfo.InvariantCulture); }
            else if (a.valuebool != null)        { valueType = "TrueFalse"; value = a.valuebool.Value ? "true" : "false"; }
            else if (a.valuedate != null)        { valueType = "Date";     value = a.valuedate.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
            else if (a.valueid != null)          { valueType = "Reference"; value = a.valueid.Value.ToString(); valueKind = "Id"; }
            else                                 { valueType = "Text";     value = ""; }

            // One flag drives both is_protected and editable, so the two fields are always
            // opposites.
            bool protectedFlag = IsProtectedSettingName(a.name);

            return new AppSetting_Api
            {
                setting_id = a.GetId(),
                setting_name = a.name,
                setting_value = value,
                setting_value_type = valueType,
                setting_value_kind = valueKind,
                setting_secprofile_id = secProId,
                setting_secprofile_name = secProName,
                setting_scope = AppSettingScope(a),
                setting_scope_type = AppSettingScopeType(a),
                setting_scope_id = AppSettingScopeId(a),
                setting_is_secret = IsSecretSettingName(a.name),
                setting_is_protected = protectedFlag,
                setting_editable = !protectedFlag
            };
        }

        /// <summary>Human-readable scope name (most specific scope only).</summary>
        static string AppSettingScope(AppSetts a)
        {
            // Precedence is cash register, then user, user job, report and apiauth; a row with
            // both a cash register and a user reports the cash register. The other two scope
            // helpers use the same order, so name, type and id describe the same scope.
            if (a.cashregister != null)    return "Cash register " + a.cashregister.name;
            if (a.user != null)            return "User: " + a.user.ReportName;
            if (a.userjob != null)         return "User job: " + a.userjob.name;
            if (a.report != null)          return "Report";
            if (a.apiauth != null)         return "Api auth";
            return "Global";
        }

        /// <summary>Scope discriminator for round-tripping.</summary>
        static string AppSettingScopeType(AppSetts a)
        {
            // The strings returned here match the labels chosen in AppSettingScope, one for one.
            if (a.cashregister != null)    return "CashRegister";
            if (a.user != null)            return "User";
            if (a.userjob != null)         return "UserJob";
            if (a.report != null)          return "Report";
            if (a.apiauth != null)         return "ApiAuth";
            return "Global";
        }

        /// <summary>Id of the scope entity (if any).</summary>
        static Guid? AppSettingScopeId(AppSetts a)
        {
            // Returns null only for the Global case, in step with the two helpers above.
            if (a.cashregister != null)    return a.cashregister.GetId();
            if (a.user != null)            return a.user.GetId();
            if (a.userjob != null)         return a.userjob.GetId();
            if (a.report != null)          return a.report.GetId();
            if (a.apiauth != null)         return a.apiauth.GetId();
            return null;
        }

        /// <summary>Write a setting with the value typed by <paramref name="valueType"/>.</summary>
        static bool TryWriteSetting(DbScope dbScope, string name, string valueType, string value,
            CashRegisters cr, UserJobs userJob, Users user, out string error)
        {
            // A null value is treated as "" and a null type as Text, so an empty request stores an
            // empty string.
            error = null;
            value = value ?? "";
            switch (valueType ?? "Text")
            {
                // Text accepts any string, including an empty one.
                case "Text":
                    AppSetts.SetStr(dbScope, name, value, cr, userJob, user);
                    return true;
                case "Number":
                    // NumberStyles.Integer allows surrounding whitespace and a leading sign, so "
                    // -42 " parses, while "1,000", "4.0" and values outside the int range fail.
                    if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) { error = "Enter a whole number."; return false; }
                    AppSetts.SetInt(dbScope, name, i, cr, userJob, user); return true;
                case "Decimal":
                    // NumberStyles.Number allows a sign, thousands separators and a decimal point,
                    // so "1,234.5" becomes 1234.5; exponent forms such as "1e3" fail.
                    if (!decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var d)) { error = "Enter a number."; return false; }
                    AppSetts.SetDecimal(dbScope, name, d, cr, userJob, user); return true;
                case "TrueFalse":
                    // Only "true" or "false" in any case, or "1" or "0", are accepted. "yes" is
                    // rejected, and so is " true", since nothing is trimmed.
                    var truthy = value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1";
                    var falsy = value.Equals("false", StringComparison.OrdinalIgnoreCase) || value == "0";
                    if (!truthy && !falsy) { error = "Enter true or false."; return false; }
                    AppSetts.SetBool(dbScope, name, truthy, cr, userJob, user); return true;
                case "Date":
                    // Invariant-culture parsing accepts the pattern MapAppSetting emits, so a date
                    // read from the API can be sent back unchanged.
                    if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt)) { error = "Enter a valid date."; return false; }
                    AppSetts.SetDateTime(dbScope, name, dt, cr, userJob, user); return true;
                default:
                    // Any other type, "Reference" included, is refused here; id and profile rows
                    // are handled by the branches in UpdateAppSetting instead.
                    error = "This value type can't be edited here."; return false;
            }
        }
        #endregion

        #region M2M: common reference lists (cash registers, device configs, user jobs)

        /// <summary>List cash registers (paged).</summary>
        public Stream GetCashRegisters(EntityListRequest_Api request)
        {
            // The reference lists use the same entry sequence as the settings endpoints, but they
            // are gated by RequireWriteLevel.
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetCashRegisters);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<PagedResult_Api<CashRegister_Api>>(null);
            // A failed level check returns a null payload, the same as a failed authentication.
            if (!RequireWriteLevel()) return WriteJsonResponse<PagedResult_Api<CashRegister_Api>>(null);
            // A null request falls back to the default paging values of a new
            // EntityListRequest_Api.
            var req = request ?? new EntityListRequest_Api();

            var sc = new DbScope();
            return sc.RunBodyTransaction(dbScope =>
            {
                // The empty filter lambda adds no restriction, so every cash register is paged.
                var result = EntityListHelper.RunList<CashRegisters, CashRegister_Api>(dbScope,
                    q => { },
                    "", false,
                    req.PageIndex, req.PageSize, 1000,
                    MapCashRegister);
                // The log records how many items this page holds against the total count.
                OnApiLog($"Out: {rrApiAuth.GetText()}: cashRegisters={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse<PagedResult_Api<CashRegister_Api>>(result);
            },
            typeof(ApiPosServer), isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (ex) =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                // Errors also yield a null payload, so the client cannot tell them apart from a
                // refusal.
                return WriteJsonResponse<PagedResult_Api<CashRegister_Api>>(null);
            });
        }

        /// <summary>Map a cash register to the reference contract.</summary>
        static CashRegister_Api MapCashRegister(CashRegisters c)
        {
            return new CashRegister_Api
            {
                cashregister_id = c.GetId(),
                cashregister_nr = c.nr,
                cashregister_descr = c.descr
            };
        }

        /// <summary>Map a device/device-config (printer) to the reference contract.</summary>
        static DevConf_Api MapDevConf(DevConfs d)
        {
            // devconf_cr_nr is filled only when IsInit reports the cash register as set; otherwise
            // it is null.
            return new DevConf_Api
            {
                devconf_id = d.GetId(),
                devconf_name = d.devname,
                devconf_cr_nr = d.cashregister.IsInit() ? (int?)d.cashregister.nr : null
            };
        }

        /// <summary>List device configs / printers used by reports (paged/searchable).</summary>
        public Stream GetDevConfs(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetDevConfs);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<PagedResult_Api<DevConf_Api>>(null);
            if (!RequireWriteLevel()) return WriteJsonResponse<PagedResult_Api<DevConf_Api>>(null);
            var req = request ?? new EntityListRequest_Api();

            var sc = new DbScope();
            return sc.RunBodyTransaction(dbScope =>
            {
                var result = EntityListHelper.RunList<DevConfs, DevConf_Api>(dbScope,
                    q =>
                    {
                        // Only devices whose devtype equals the Printer value are listed.
                        q.Where(d => d.devtype == (int)DevConfs.DevType.Printer);
                        // A blank or whitespace-only search is ignored; otherwise the name must
                        // contain the text anywhere, through a LIKE match.
                        if (!string.IsNullOrWhiteSpace(req.Search))
                            q.WhereRestrictionOn(d => d.devname).IsLike(req.Search, MatchMode.Anywhere);
                    },
                    "devname", false,
                    req.PageIndex, req.PageSize, 1000,
                    MapDevConf);
                // Results are ordered by devname, and the log records page size against the total.
                OnApiLog($"Out: {rrApiAuth.GetText()}: devconfs={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse<PagedResult_Api<DevConf_Api>>(result);
            },
            typeof(ApiPosServer), isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (ex) =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                return WriteJsonResponse<PagedResult_Api<DevConf_Api>>(null);
            });
        }

        /// <summary>List user jobs (paged).</summary>
        public Stream GetUserJobs(EntityListRequest_Api request)
        {
            var rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetUserJobs);
            OnApiLog("In: " + rrApiAuth.GetText(), false);
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<PagedResult_Api<UserJob_Api>>(null);
            if (!RequireWriteLevel()) return WriteJsonResponse<PagedResult_Api<UserJob_Api>>(null);
            var req = request ?? new EntityListRequest_Api();

            var sc = new DbScope();
            return sc.RunBodyTransaction(dbScope =>
            {
                // User jobs are listed unfiltered, with the same paging as cash registers.
                var result = EntityListHelper.RunList<UserJobs, UserJob_Api>(dbScope,
                    q => { },
                    "", false,
                    req.PageIndex, req.PageSize, 1000,
                    MapUserJob);
                OnApiLog($"Out: {rrApiAuth.GetText()}: userJobs={result.Items.Count}/{result.TotalCount}", false);
                return WriteJsonResponse<PagedResult_Api<UserJob_Api>>(result);
            },
            typeof(ApiPosServer), isolationLevel: IsolationLevel.ReadUncommitted,
            exceptionBody: (ex) =>
            {
                OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}", typeof(ApiPosServer));
                // Failures return a null payload here too.
                return WriteJsonResponse<PagedResult_Api<UserJob_Api>>(null);
            });
        }
        #endregion
    }
}
