/*
 * Formats a version as "major.minor" or "major.minor.build", with an optional "v" prefix, and
 * checks another version against the app's major and minor.
 */
using System;
using System.Reflection;

namespace StandardUtilities
{
    public static class VersionHelper
    {
        /// <summary>
        /// Version of the assembly holding this code, read once when the type is first used; being
        /// a public field, it can be reassigned.
        /// </summary>
        public static Version AppVersion = Assembly.GetExecutingAssembly().GetName().Version;
        public static string AppVersionString => AppVersion.Version2String();
        public static string AppVersionStringV => AppVersion.Version2String(onlyMajorMinor: false, addVprefix: true);
        public static string AppVersionMajorMinorString => AppVersion.Version2String(onlyMajorMinor: true);
        public static string AppVersionMajorMinorStringV => AppVersion.Version2String(onlyMajorMinor: true, addVprefix: true);

        public static string Version2String(this Version v, bool onlyMajorMinor = false, bool addVprefix = false)
        {
            if (v.Build < 0 | onlyMajorMinor) { return (addVprefix ? "v" : null) + $"{v.Major}.{v.Minor}"; }
            return (addVprefix ? "v" : null) + $"{v.Major}.{v.Minor}.{v.Build}";
        }
        /// <summary>
        /// Build and revision are ignored, so 3.1.9 matches an app at 3.1.0; a null dbVer throws.
        /// </summary>
        public static bool IsValidMajorAndMinor(Version dbVer) => dbVer.Major == AppVersion.Major && dbVer.Minor == AppVersion.Minor;
    }
}
