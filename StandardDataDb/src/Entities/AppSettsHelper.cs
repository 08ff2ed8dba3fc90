/*
 * Typed lookups of named settings in a set of AppSetts rows, with a caller-supplied fallback.
 * Every getter follows the same path: it returns the default when EntityHelper.IsInit rejects the
 * set, finds the first row whose name equals sname exactly, and reads one typed column from it. A
 * missing row or an empty column both give the default. For example, GetInt(set, "x", 5) returns 5
 * when no row is named "x" or when its valueint is null, and returns 3 when it holds 3. If several
 * rows share a name, the set's enumeration order decides which one is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandardDataDb.Entities
{
    public static class AppSettsHelper
    {
        public static string? GetStr(this ISet<AppSetts> appSetts, string sname, string? defaultValue = null)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            // The name comparison is ordinal and case-sensitive, so "Timeout" does not match
            // "timeout".
            var appSett = ents.FirstOrDefault(s => s.name == sname);
            return appSett?.valuestr ?? defaultValue;
        }

        public static int GetInt(this ISet<AppSetts> appSetts, string sname, int defaultValue = 0)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            // The ?? operator covers both a missing row and a null valueint, so the two cases
            // cannot be told apart from the result.
            return appSett?.valueint ?? defaultValue;
        }
        public static int? GetIntNullable(this ISet<AppSetts> appSetts, string sname, int? defaultValue = null)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            // The row must exist and its valueint must have a value; otherwise the caller's
            // nullable default is returned, which may itself be null.
            if (!(appSett?.valueint.HasValue ?? false))
                return defaultValue;

            // The checks above guarantee a non-null value at this point, so the null-conditional
            // only satisfies the nullable type.
            return appSett?.valueint;
        }

        public static decimal GetDecimal(this ISet<AppSetts> appSetts, string sname, decimal defaultValue = 0)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            return appSett?.valuedec ?? defaultValue;
        }
        public static decimal? GetDecimalNullable(this ISet<AppSetts> appSetts, string sname, decimal? defaultValue = null)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            // The pattern matches GetIntNullable: a decimal is returned only when a row exists and
            // its valuedec is set.
            if (!(appSett?.valuedec.HasValue ?? false))
                return defaultValue;

            return appSett?.valuedec;
        }

        public static bool GetBool(this ISet<AppSetts> appSetts, string sname, bool defaultValue = false)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            // A null valuebool falls back to defaultValue, which is false unless the caller passes
            // something else.
            return appSett?.valuebool ?? defaultValue;
        }
        public static bool? GetBoolNullable(this ISet<AppSetts> appSetts, string sname, bool? defaultValue = null)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            if (!(appSett?.valuebool.HasValue ?? false))
                return defaultValue;

            return appSett?.valuebool;
        }

        /// <summary>
        /// The default is DateTime.MinValue unless supplied, so callers must compare against that
        /// to detect "not set".
        /// </summary>
        public static DateTime GetDateTime(this ISet<AppSetts> appSetts, string sname, DateTime defaultValue = default)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            return appSett?.valuedate ?? defaultValue;
        }
        public static DateTime? GetDateTimeNullable(this ISet<AppSetts> appSetts, string sname, DateTime? defaultValue = null)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            if (!(appSett?.valuedate.HasValue ?? false))
                return defaultValue;

            return appSett?.valuedate;

        }

        /// <summary>
        /// When no default is given, a missing or empty setting gives Guid.Empty.
        /// </summary>
        public static Guid GetId(this ISet<AppSetts> appSetts, string sname, Guid defaultValue = default)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            return appSett?.valueid ?? defaultValue;
        }

        public static Guid? GetIdNullable(this ISet<AppSetts> appSetts, string sname, Guid? defaultValue = null)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return defaultValue;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            if (!(appSett?.valueid.HasValue ?? false))
                return defaultValue;

            return appSett?.valueid;
        }

        /// <summary>
        /// There is no default parameter, so a missing set, missing row or empty column all give
        /// null.
        /// </summary>
        public static SecProfiles? GetSecProfile(this ISet<AppSetts> appSetts, string sname)
        {
            var ents = appSetts;
            if (!EntityHelper.IsInit(ents))
                return null;

            var appSett = ents.FirstOrDefault(s => s.name == sname);
            return appSett?.valuesecprofile;
        }
    }
}
