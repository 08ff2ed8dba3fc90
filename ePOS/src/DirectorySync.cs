/*
 * Applies licences and typed settings pushed from a directory service to this installation's cash
 * registers and app settings, and posts a one-off status report for a register that isn't
 * enrolled. ApplyLicenses and ApplySettings each drop null or nameless input, then do all their
 * writes in one DbScope transaction. Both log each item through the optional callback and return
 * how many items were written. TryApplySetting is the per-item parser behind ApplySettings.
 * SendUnenrolledBeacon stands apart: it builds a JSON body from environment values and posts it
 * with the EnrollKey header.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandardDataDb;
using StandardDataDb.Entities;
using StandardDataDb.Provider;
using StandardPure;
using StandardUtilities;
using System.Data;

namespace ePOS
{
    /// <summary>Application of Vendor-Directory-pushed POS licences and settings.</summary>
    internal static class DirectorySync
    {
        /// <summary>
        /// Sent as the X-Enroll-Key header value by SendUnenrolledBeacon.
        /// </summary>
        public const string EnrollKey = "ENROLL_KEY_PLACEHOLDER";

        /// <summary>Applies pushed licences. A licence is accepted only when its signature verifies and its embedded POS number matches the target POS.
        /// Runs inside a transaction. Returns how many POS got a new licence.</summary>
        public static int ApplyLicenses(IEnumerable<DirectoryLicenseItem> items, Action<string> log = null)
        {
            // A null items sequence yields a null list, so both a null and an all-blank input
            // return 0 without opening a transaction.
            List<DirectoryLicenseItem> list = items?.Where(i => i != null && StrHelper.IsNotNOE(i.licenseBase64)).ToList();
            if (list == null || list.Count == 0)
                return 0;

            int applied = 0;
            // applied is incremented inside the lambda and read after RunBodyTransaction returns.
            new DbScope().RunBodyTransaction(dbScope =>
            {
                // All target registers are loaded in one query by their distinct numbers; items
                // for registers not found are skipped.
                List<int> nrs = list.Select(i => i.crNo).Distinct().ToList();
                IList<CashRegisters> pos = CashRegisters.ListIsInByNr(dbScope, nrs);
                foreach (DirectoryLicenseItem item in list)
                {
                    // Duplicate items for one register are each processed in order; the second
                    // compares against the licence the first just set in memory.
                    CashRegisters target = pos?.FirstOrDefault(c => c.nr == item.crNo);
                    if (target == null) continue;
                    // Reads the appsetts collection and discards the count; whatever that read
                    // triggers happens before the comparison and Update below.
                    _ = target.appsetts.Count;
                    // An unchanged licence is skipped before verification, so it is neither
                    // re-checked nor counted.
                    if (string.Equals(target.License_Base64, item.licenseBase64)) continue;

                    var verify = StandardUtilities.LicenseHelper.VerifyLicense(item.licenseBase64, false,
                        minSupportedVersion: AppSetts.LicensePOS_SupportedVersion);
                    if (verify == null || verify.IsNotOk())
                    {
                        log?.Invoke($"Directory licence for POS #{item.crNo} rejected (bad signature): {verify?.GetText()}");
                        continue;
                    }
                    // A signature check alone isn't enough: the register number embedded in the
                    // licence must equal the target's, otherwise the item is dropped without a log
                    // line.
                    LicenseEntity entity = StandardUtilities.LicenseHelper.ExtractFields(item.licenseBase64);
                    if (entity == null || entity.CrNo != target.nr) continue;

                    target.License_Base64 = item.licenseBase64;
                    // A failed Update is only logged; the loop goes on and applied is not
                    // incremented.
                    DbRR dr = target.Update(dbScope, false);
                    if (dr.IsNotOk())
                        log?.Invoke($"Couldn't store Directory licence for POS #{target.nr}: {dr.GetMessage()}");
                    else
                    {
                        applied++;
                        log?.Invoke($"Applied Directory licence for POS #{target.nr}.");
                    }
                }
                return true;
            }, typeof(DirectorySync),
            exceptionBody: ex => { ex.Ex(typeof(DirectorySync)); return false; });

            return applied;
        }

        /// <summary>Announces to the Directory a POS that is not enrolled. Best-effort; never throws.</summary>
        public static void SendUnenrolledBeacon(string baseUrl, int? crNo)
        {
            try
            {
                // posNo stays null when crNo has no value; at is taken in UTC at send time.
                var body = new
                {
                    namespaceName  = AppSetts.AzureRelayNamespace,
                    company        = Env.E.CompanyName,
                    bin            = Env.E.CompanyTaxID,
                    hostname       = IpHelper.GetHostName(),
                    ip             = IpHelper.GetLocalIPsAsString(),
                    appVer         = VersionHelper.AppVersionStringV,
                    configDbName   = DbVars.CurrentCfgDbName,
                    configInstance = DbVars.CurrentCfgSqlInstanceName,
                    posNo          = crNo,
                    at             = DateTimeOffset.UtcNow
                };
                string json = JsonV2Helper.SerializeToJsonNone(body);
                // TrimEnd lets a base address with or without trailing slashes yield one slash
                // before the path. A null baseUrl throws here and lands in the catch below, as
                // does any request failure; the response is not used.
                ApiHelper.CreateAndSendAndReadHttpWebRequest(baseUrl.TrimEnd('/') + "/api/pos/unenrolled", json,
                    "POST", "application/json",
                    new System.Collections.Generic.KeyValuePair<string, string>("X-Enroll-Key", EnrollKey));
            }
            catch (Exception ex) { ex.Ex(typeof(DirectorySync)); }
        }

        /// <summary>Applies pushed settings (catalog). Maps DirectorySettingItem.valueType to the matching AppSetts setter: Text/Number/Decimal/TrueFalse/Date.
        /// Unknown types or values that don't parse are skipped (logged). Runs inside a transaction.</summary>
        public static int ApplySettings(IEnumerable<DirectorySettingItem> items, Action<string> log = null)
        {
            // Items whose name is null or empty are dropped before the transaction; a null value
            // is still kept.
            List<DirectorySettingItem> list = items?.Where(i => i != null && StrHelper.IsNotNOE(i.name)).ToList();
            if (list == null || list.Count == 0)
                return 0;

            int applied = 0;
            new DbScope().RunBodyTransaction(dbScope =>
            {
                foreach (DirectorySettingItem item in list)
                {
                    // A failed item only adds a log line; the rest are still applied in the same
                    // transaction.
                    if (TryApplySetting(dbScope, item, out string error))
                    {
                        applied++;
                        log?.Invoke($"Applied Directory setting {item.name}={item.value}.");
                    }
                    else
                        log?.Invoke($"Skipped Directory setting {item.name}: {error}");
                }
                return true;
            }, typeof(DirectorySync),
            exceptionBody: ex => { ex.Ex(typeof(DirectorySync)); return false; });

            return applied;
        }

        private static bool TryApplySetting(DbScope dbScope, DirectorySettingItem item, out string error)
        {
            error = null;
            // A null value is treated as empty, so Text stores "" while Number, Decimal, TrueFalse
            // and Date reject it.
            string val = item.value ?? "";
            // A null valueType falls back to Text; matching is case-sensitive, so "text" reaches
            // the default branch.
            switch (item.valueType ?? "Text")
            {
                case "Text":
                    AppSetts.SetStr(dbScope, item.name, val);
                    return true;
                case "Number":
                    // Accepts optional surrounding whitespace and a leading sign only: "-42" gives
                    // -42, while "4.0" or a value outside the int range fails.
                    if (!int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) { error = "not a whole number"; return false; }
                    AppSetts.SetInt(dbScope, item.name, n);
                    return true;
                case "Decimal":
                    // Number minus AllowThousands keeps sign, whitespace and a decimal point but
                    // rejects group separators: "-3.25" parses, "1,234.5" fails.
                    if (!decimal.TryParse(val, NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out decimal d)) { error = "not a number"; return false; }
                    AppSetts.SetDecimal(dbScope, item.name, d);
                    return true;
                case "TrueFalse":
                    // "true" in any case or "1" gives true; "false" in any case or "0" is known
                    // and gives false; "yes" or "" sets the error.
                    bool tf = val.Equals("true", StringComparison.OrdinalIgnoreCase) || val == "1";
                    bool known = tf || val.Equals("false", StringComparison.OrdinalIgnoreCase) || val == "0";
                    if (!known) { error = "not true/false"; return false; }
                    AppSetts.SetBool(dbScope, item.name, tf);
                    return true;
                case "Date":
                    // Parsed with invariant culture and no style flags.
                    if (!DateTime.TryParse(val, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dt)) { error = "not a valid date"; return false; }
                    AppSetts.SetDateTime(dbScope, item.name, dt);
                    return true;
                default:
                    // The message quotes valueType as received, which is never null here because
                    // null was mapped to Text.
                    error = "unknown type '" + item.valueType + "'";
                    return false;
            }
        }
    }

    /// <summary>
    /// A null items list here is accepted by ApplyLicenses, which then returns 0.
    /// </summary>
    internal class DirectoryLicensesResponse
    {
        public List<DirectoryLicenseItem> items { get; set; }
    }
    internal class DirectoryLicenseItem
    {
        /// <summary>
        /// Matched against CashRegisters.nr and against the register number embedded in the licence
        /// itself.
        /// </summary>
        public int crNo { get; set; }
        public string licenseBase64 { get; set; }
    }

    /// <summary>Settings bundle from the Vendor Directory, grouped by a vendor-side bucket id.</summary>
    internal class DirectorySettingsResponse
    {
        /// <summary>
        /// ApplySettings takes a flat sequence of DirectorySettingItem, not buckets.
        /// </summary>
        public List<DirectorySettingsBucket> buckets { get; set; }
    }
    internal class DirectorySettingsBucket
    {
        public string bucketId { get; set; }
        public List<DirectorySettingItem> items { get; set; }
    }
    internal class DirectorySettingItem
    {
        public string name { get; set; }
        public string valueType { get; set; }
        /// <summary>
        /// Kept as text; TryApplySetting parses it according to valueType.
        /// </summary>
        public string value { get; set; }
    }
}
