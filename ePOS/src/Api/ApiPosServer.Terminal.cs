/*
 * Serves the POS API endpoints that edit, delete and inspect terminals and that read or replace a
 * terminal's licence, and maps setting definitions to API objects. Every public endpoint follows
 * the same order: check the caller with CheckUser and log the outcome, require
 * RequireDebugReadLevel, validate the request id, then do its work inside
 * DbScope.RunBodyTransaction. Each endpoint answers through WriteJsonResponse with an
 * EntityResult_Api wrapper, carrying either IsError with a message or the mapped Item. The licence
 * endpoints share MapTerminalLicense, which re-verifies the stored licence blob each time it
 * builds a response.
 */
using StandardDataDb;
using StandardDataDb.Entities;
using StandardUtilities;
using System.IO;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Web;
using JalsaLix.ApiContracts;
using System;
using System.Linq;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        public Stream UpdateTerminal(Terminal_Api request)
        {
            // The CheckUser result is kept for the whole call because its text prefixes every
            // later log line, including the exception handler's.
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.UpdateTerminal);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            // An unauthorised caller gets a null body rather than an error wrapper, and nothing
            // further is checked.
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<Terminal_Api>>(null);

            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to edit terminals."
                });

            // Checking the id before opening a DbScope means a malformed request never touches the
            // database.
            if (request == null || request.terminal_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                {
                    IsError = true,
                    Message = "A valid terminal id is required."
                });

            return new DbScope().RunBodyTransaction(
                (DbScope dbScope) =>
                {
                    var cr = CashRegisters.Get(dbScope, request.terminal_id);
                    if (cr == null)
                        return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                        {
                            IsError = true,
                            Message = "Terminal not found."
                        });

                    // The revenue centre is resolved from the request's id inside the same scope
                    // and passed in with the request, so the copying of editable fields and the
                    // lookup share one transaction.
                    ApplyTerminalEditable(cr, request, ResolveRevCenter(dbScope, request.terminal_revcenter_id));

                    // Changes are only persisted here; if Update fails, its message is returned,
                    // or the fixed text when it has none.
                    var rrUpdate = cr.Update(dbScope);
                    if (rrUpdate.IsNotOk())
                        return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                        {
                            IsError = true,
                            Message = rrUpdate.GetMessage() ?? "Update failed."
                        });

                    OnApiLog($"Out: {rrApiAuth.GetText()}: updated terminal {EntityHelper.GetId(cr)} by user {CurrentUser?.UserId}");
                    // The returned item is mapped from the entity after the update, so the client
                    // sees the stored state rather than an echo of its request.
                    return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                    {
                        Item = MapTerminal(cr)
                    });
                },
                exceptionBody: (Exception ex) =>
                {
                    // The full exception goes only to the log, while the client receives a generic
                    // message.
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                    {
                        IsError = true,
                        Message = "Update failed."
                    });
                }
            );
        }

        public Stream DeleteTerminal(EntityDeleteRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.DeleteTerminal);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<Terminal_Api>>(null);

            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to delete terminals."
                });

            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                {
                    IsError = true,
                    Message = "A valid terminal id is required."
                });

            // The service terminal is refused before any transaction opens, so its record is never
            // loaded for deletion.
            if (request.Id == CashRegisters.ServiceId)
                return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                {
                    IsError = true,
                    Message = "Can't delete the system service terminal."
                });

            return new DbScope().RunBodyTransaction(
                (DbScope dbScope) =>
                {
                    CashRegisters cr = CashRegisters.Get(dbScope, request.Id);
                    // A terminal that is already missing yields an empty success result, so
                    // repeating a delete with the same id does not report an error.
                    if (cr == null)
                        return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { });

                    var rrDelete = cr.Delete(dbScope);
                    if (rrDelete.IsNotOk()) return WriteJsonResponse(new EntityResult_Api<Terminal_Api>
                    {
                        IsError = true,
                        Message = rrDelete.GetMessage() ?? "Delete failed."
                    });

                    OnApiLog($"Out: {rrApiAuth.GetText()}: deleted terminal {EntityHelper.GetId(cr)} by user {CurrentUser?.UserId}");
                    return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { });
                },
                exceptionBody: (Exception ex) =>
                {
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse(new EntityResult_Api<Terminal_Api> { IsError = true, Message = "Delete failed." });
                }
                );
        }

        /// <summary>
        /// Builds the licence view purely from the stored blob: ExtractFields reads the fields for
        /// display and VerifyLicense decides validity against this installation's company name and
        /// tax id, the current clock, the terminal number and the minimum supported version. The
        /// two calls are independent, so readable fields can be shown for a licence that still
        /// fails verification.
        /// </summary>
        private static TerminalLicense_Api MapTerminalLicense(CashRegisters cr)
        {
            string blob = cr.License_Base64;

            LicenseEntity lic = LicenseHelper.ExtractFields(blob);
            
            RR rrLic = LicenseHelper.VerifyLicense(
                blob,
                withCheckSum: true,
                expectedCompanyName: Env.E.CompanyName,
                expectedCompanyVat: Env.E.CompanyTaxID,
                now: ClockHelper.Clock,
                expectedCrNo: cr.nr,
                minSupportedVersion: AppSetts.LicensePOS_SupportedVersion);
            // A null verification result counts as invalid here; validity needs a non-null result
            // that reports ok.
            bool isValid = rrLic != null && rrLic.IsOk();


            // lic may be null when the blob cannot be parsed, so every licence field uses
            // null-propagation and comes out null; license_expire is formatted as four-digit year,
            // month and day.
            TerminalLicense_Api result = new TerminalLicense_Api
            {
                terminal_id = cr.GetId(),
                terminal_nr = cr.nr,
                license_base64 = blob,
                has_license = !string.IsNullOrEmpty(blob),
                company_name = lic?.CompanyName,
                company_vat = lic?.CompanyVatNo,
                license_crno = lic?.CrNo,
                license_expire = lic?.Expire.ToString("yyyy-MM-dd"),
                license_valid = isValid,
                license_status = string.IsNullOrEmpty(blob) ? "No licence set"
                : !isValid ? (rrLic?.GetText() ?? "Invalid")
                : "Valid"
            };
            return result;
        }

        public Stream GetTerminalLicense(EntityByIdRequest_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.GetTerminalLicense);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<TerminalLicense_Api>>(null);

            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to view terminal licences."
                });

            if (request == null || request.Id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                {
                    IsError = true,
                    Message = "A valid terminal id is required."
                });

            // Read-only lookup, so it runs at ReadUncommitted, which can observe data other
            // transactions have not yet committed.
            return new DbScope().RunBodyTransaction(
                (DbScope dbScope) =>
                {
                    var cr = CashRegisters.Get(dbScope, request.Id);
                    if (cr == null)
                        return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                        {
                            IsError = true,
                            Message = "Terminal not found."
                        });

                    _ = cr.appsetts.Count; // materialise lazy collection before reading

                    return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                    {
                        Item = MapTerminalLicense(cr)
                    });
                },
                exceptionBody: (Exception ex) =>
                {
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                    {
                        IsError = true,
                        Message = "Couldn't load the licence."
                    });
                },
                isolationLevel: System.Data.IsolationLevel.ReadUncommitted
            );
        }

        public Stream SetTerminalLicense(TerminalLicense_Api request)
        {
            RR rrApiAuth = CheckUser(OperationContext.Current, ApiGroups.POS, ApiEndpoints.SetTerminalLicense);
            OnApiLog($"In: {rrApiAuth.GetText()}");
            if (rrApiAuth.IsNotOk()) return WriteJsonResponse<EntityResult_Api<TerminalLicense_Api>>(null);

            if (!RequireDebugReadLevel())
                return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                {
                    IsError = true,
                    Message = "You do not have permission to set terminal licences."
                });

            if (request == null || request.terminal_id == Guid.Empty)
                return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                {
                    IsError = true,
                    Message = "A valid terminal id is required."
                });

            // Trimming turns a whitespace-only licence into an empty string and leaves null as
            // null; either way the validation block below is skipped and the stored licence is
            // cleared.
            string blob = request.license_base64?.Trim();

            return new DbScope().RunBodyTransaction(
                (DbScope dbScope) =>
                {
                    CashRegisters cr = CashRegisters.Get(dbScope, request.terminal_id);
                    if (cr == null) return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                    {
                        IsError = true, 
                        Message = "Terminal not found."
                    });

                    if (!string.IsNullOrEmpty(blob))
                    {
                        // Unlike MapTerminalLicense, this call passes false for the checksum flag,
                        // no company name or tax id, a default DateTime and -1 as terminal number;
                        // only the version bound matches. The terminal number is instead compared
                        // directly against this terminal further down.
                        RR rrLic = LicenseHelper.VerifyLicense(
                            blob,
                            withCheckSum: false,
                            expectedCompanyName: null,
                            expectedCompanyVat: null,
                            now: default(DateTime),
                            expectedCrNo: -1,
                            minSupportedVersion: AppSetts.LicensePOS_SupportedVersion);
                        // Only a non-null result that reports not ok rejects the licence here; a
                        // null result lets the request continue.
                        if (rrLic != null && rrLic.IsNotOk())
                            return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                            {
                                IsError = true,
                                Message = rrLic.GetText() ?? "Invalid licence."
                            });

                        LicenseEntity le = LicenseHelper.ExtractFields(blob);

                        // A blob that passes verification can still fail field extraction, and
                        // without the fields the terminal number cannot be compared.
                        if (le == null)
                            return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                            {
                                IsError = true,
                                Message = "Licence structure is broken."
                            });

                        // Example: a licence whose CrNo is 3 sent to terminal nr 5 is rejected
                        // with "This licence is for POS #3, not #5." and nothing is saved.
                        if (le.CrNo != cr.nr)
                            return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                            {
                                IsError = true,
                                Message = $"This licence is for POS #{le.CrNo}, not #{cr.nr}."
                            });

                    }
                    // This read runs for both setting and clearing the licence, and only after
                    // validation, so a rejected request returns before the collection is touched.
                    _ = cr.appsetts.Count;  // ← must do BEFORE writing the collection back

                    cr.License_Base64 = blob;

                    var rrUpdate = cr.Update(dbScope);
                    if (rrUpdate.IsNotOk())
                        return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                        {
                            IsError = true,
                            Message = rrUpdate.GetMessage() ?? "Save failed."
                        });

                    OnApiLog($"Out: {rrApiAuth.GetText()}: set licence for terminal {cr.GetId()} (#{cr.nr}) by user {CurrentUser?.UserId}");
                    // The response is mapped after Update, so it carries the full verification
                    // status of the saved licence, which can differ from the lighter check above.
                    return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                    {
                        Item = MapTerminalLicense(cr)
                    });
                },
                exceptionBody: (Exception ex) =>
                {
                    OnApiLogEx($"In: {rrApiAuth.GetText()}: {ex}");
                    return WriteJsonResponse(new EntityResult_Api<TerminalLicense_Api>
                    {
                        IsError = true,
                        Message = "Save failed."
                    });
                }
            );
        }

        /// <summary>
        /// Converts one setting definition into its API form, reading the current value from
        /// AppSetts' cached getters rather than from dbScope; the scope is only used to look up
        /// foreign-key display names. A type not listed in the switch leaves setting_value unset.
        /// </summary>
        private static Setting_Api MapSetting(DbScope dbScope, SettingDef def, bool callerIsSupport)
        {
            Setting_Api dto = new Setting_Api
            {
                setting_name = def.Name,
                setting_label = def.Label,
                setting_type = def.Type,
                setting_fk_target = def.FkTarget,
                setting_readonly = def.Access == SettAccess.Support && !callerIsSupport
            };

            switch (def.Type)
            {
                case "bool":
                    dto.setting_value = AppSetts.GetCachedBool(def.Name, def.BoolDefault) ? "true" : "false";
                    break;
                case "int":
                    // The cached value wins over the definition default; when both are null the
                    // value is an empty string, and with no cached value and an IntDefault of 5
                    // the value is "5".
                    dto.setting_value = (AppSetts.GetCachedIntNullable(def.Name) ?? def.IntDefault)?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "";
                    break;
                case "enum":
                    // Enum values are sent as their integer code, and each option's code is
                    // formatted the same invariant way so the client can match the value against
                    // an option.
                    dto.setting_value = (AppSetts.GetCachedIntNullable(def.Name) ?? def.IntDefault)?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "";
                    dto.setting_options = def.EnumOptions?.Select(o => new SettingOption_Api
                    {
                        value = o.code.ToString(System.Globalization.CultureInfo.InvariantCulture),
                        label = o.label
                    }).ToList();
                    break;
                case "decimal":
                    // Decimals have no definition default, so a missing value becomes an empty
                    // string; invariant culture keeps 1.5 as "1.5" whatever the server's locale.
                    dto.setting_value = AppSetts.GetCachedDecimalNullable(def.Name)?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "";
                    break;
                case "time":
                    // Only the hour and minute of the stored DateTime are returned, in 24-hour
                    // form such as "14:05".
                    dto.setting_value = AppSetts.GetCachedDateTimeNullable(def.Name)?.ToString("HH:mm") ?? "";
                    break;
                case "string":
                case "textarea":
                    dto.setting_value = AppSetts.GetCachedStr(def.Name) ?? "";
                    break;
                case "fk":
                    Guid? fkId = AppSetts.GetCachedIdNullable(def.Name);
                    dto.setting_value = fkId?.ToString() ?? "";
                    // A display name is looked up only for the Payments and Taxes targets; any
                    // other target, or an id whose record no longer exists, leaves setting_fk_name
                    // null.
                    if (fkId.HasValue && def.FkTarget == "Payments")
                        dto.setting_fk_name = BaseEntity<Payments>.Get(dbScope, fkId.Value)?.descr;
                    else if (fkId.HasValue && def.FkTarget == "Taxes")
                        dto.setting_fk_name = BaseEntity<Taxes>.Get(dbScope, fkId.Value)?.name;
                    break;
            }

            return dto;
        }
    }
}
