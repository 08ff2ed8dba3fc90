/*
 * Holds fixed tables that the settings endpoints read and that no code changes. Every CatalogRows
 * entry names its group as its first argument, and each of those names ("general", "kds", "api")
 * is a key in Groups. Each entry then gives the setting's key, a title and a value type, with
 * named arguments for an integer default and an access level where one applies. All five "api"
 * rows use SettAccess.Support.
 */
using ePOS.Api.Core;

namespace ePOS.Api
{
    internal partial class ApiPosServer
    {
        /// <summary>
        /// The store settings that the settings endpoints show and edit (app settings the program reads),
        /// their groups, and the settings the app-settings endpoints may not change or remove.
        /// </summary>
        private static class StoreSettingsHelper
        {
            /// <summary>
            /// The key setting's name comes from JwtHelper's constant, so this list keeps matching
            /// it. Because Validate reads its signing key from that setting, changing the value
            /// would make every issued token fail.
            /// </summary>
            public static readonly string[] ProtectedSettingNames = { "db_version", JwtHelper.KeySettingName };

            /// <summary>
            /// Each group is a key and a display title. A CatalogRows entry refers to its group by
            /// the key.
            /// </summary>
            public static readonly (string Key, string Title)[] Groups =
            {
                ("general", "General"),
                ("kds", "Kitchen display"),
                ("api", "API access"),
            };

            /// <summary>
            /// Entries without intDefault are the "string" and "time" settings. For example,
            /// jwt_ttl_sec defaults to 3600 seconds, which is one hour.
            /// </summary>
            public static readonly SettingDef[] CatalogRows =
            {
                new SettingDef("general", "sitename", "Site name", "string"),
                new SettingDef("general", "linedisplaywelcometext", "Line display welcome text", "string"),
                new SettingDef("general", "guestqty_defaultvalue", "Default guest quantity", "int", intDefault: 1),
                new SettingDef("general", "guestqty_maxvalue", "Maximum guest quantity", "int", intDefault: 99),
                new SettingDef("general", "reportdaystarttime", "Report day start time", "time"),
                new SettingDef("kds", "kdscolumns", "KDS columns", "int", intDefault: 4),
                new SettingDef("kds", "kdsrows", "KDS rows", "int", intDefault: 2),
                new SettingDef("api", "api_entity_read_min_level", "Minimum level to read", "int", intDefault: 0, access: SettAccess.Support),
                new SettingDef("api", "api_entity_write_min_level", "Minimum level to write", "int", intDefault: 7, access: SettAccess.Support),
                new SettingDef("api", "api_entity_pii_read_min_level", "Minimum level to read personal data", "int", intDefault: 7, access: SettAccess.Support),
                new SettingDef("api", "api_entity_debug_min_level", "Minimum level for diagnostics", "int", intDefault: 11, access: SettAccess.Support),
                new SettingDef("api", "jwt_ttl_sec", "Token lifetime (seconds)", "int", intDefault: 3600, access: SettAccess.Support),
            };
        }
    }
}
